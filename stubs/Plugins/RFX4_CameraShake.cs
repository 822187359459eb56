// Stands in for the camera shake effect of an effects package: a component the scripts enable;
// the shake itself is art and is not rebuilt.
using UnityEngine;

public class RFX4_CameraShake : MonoBehaviour
{
}
