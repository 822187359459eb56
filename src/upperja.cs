using UnityEngine;

public class upperja : MonoBehaviour
{
	public GameObject[] parts;

	void Start()
	{
		float num = Random.Range(0f, 0.2f);
		GameObject[] array = parts;
		foreach (GameObject gameObject in array)
		{
			// Force is the part's world position, with only height scaled by 0 to 0.2.
			gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y * num, gameObject.transform.position.z));
		}
	}

	void Update()
	{
	}
}
