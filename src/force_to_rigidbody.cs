/*
 * Pushes the attached rigidbody along its local +x each frame, since Start sets force to -7 and
 * multiplies it by Vector3.left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class force_to_rigidbody : MonoBehaviour {


	public float force = 5;

	void Start () {
		force = -7;

		GetComponent<Rigidbody> ().AddRelativeForce (force * Vector3.left);
		Invoke ("make_kinematics", 2.5f);
	}

	IEnumerator make_kinematics()
	{
		yield return new WaitForSeconds (1.5f);
		GetComponent<Rigidbody> ().isKinematic = true;
	}

	void Update () {
		GetComponent<Rigidbody> ().AddRelativeForce (force * Vector3.left);
	}



}
