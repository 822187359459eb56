/*
 * At start, pushes outward every Rigidbody whose collider overlaps a sphere of radius around this
 * object.
 */
using UnityEngine;

public class Shatter_BodyParts : MonoBehaviour
{
	public float force;

	public float radius;

	private void Start()
	{
		Explode();
	}

	private void Update()
	{
	}

	private void Explode()
	{
		foreach (Collider collider in Physics.OverlapSphere(transform.position, radius))
		{
			Rigidbody body = collider.GetComponent<Rigidbody>();
			// Colliders with no Rigidbody get no push.
			if (body != null)
			{
				body.AddExplosionForce(force, transform.position, radius);
			}
		}
	}
}
