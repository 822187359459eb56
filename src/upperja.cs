/*
 * At start, pushes each part's Rigidbody by its world position, with height scaled down.
 */
using UnityEngine;

public class upperja : MonoBehaviour
{
	public GameObject[] parts;

	void Start()
	{
		// Drawn once, so all parts share one factor from 0 to 0.2.
		float height_scale = Random.Range(0f, 0.2f);
		foreach (GameObject part in parts)
		{
			part.GetComponent<Rigidbody>().AddForce(new Vector3(part.transform.position.x, part.transform.position.y * height_scale, part.transform.position.z));
		}
	}

	void Update()
	{
	}
}
