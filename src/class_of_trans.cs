using UnityEngine;

/// <summary>
/// A list of points (spawn, end or destination positions) looked up by tag.
/// </summary>
public class class_of_trans : MonoBehaviour {

    public Transform[] trasn;
}
