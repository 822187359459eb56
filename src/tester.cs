/*
 * Tests a health bar by sending change_health with 70, 35 and 0 at 2, 5 and 10 seconds after
 * start.
 */
using UnityEngine;
using System.Collections;

public class tester : MonoBehaviour {

	int health;
	public GameObject health_bar_obj;

	private IEnumerator first_time()
	{
		yield return new WaitForSeconds(2f);
		health = 70;
		health_bar_obj.SendMessage("change_health" , health);

		yield return new WaitForSeconds(3f);
		health = 35;
		health_bar_obj.SendMessage("change_health" , health);

		yield return new WaitForSeconds(5f);
		health = 0;
		health_bar_obj.SendMessage("change_health" , health);
	}
	void Start () {

		// Started by name, so the coroutine can be stopped by the same string.
		StartCoroutine("first_time");
	}

}
