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
		Collider[] array = Physics.OverlapSphere(base.transform.position, radius);
		foreach (Collider collider in array)
		{
			Rigidbody component = collider.GetComponent<Rigidbody>();
			if (component != null)
			{
				// Runs once per collider, so a body with several colliders is pushed several
				// times.
				component.AddExplosionForce(force, base.transform.position, radius);
			}
		}
	}
}
