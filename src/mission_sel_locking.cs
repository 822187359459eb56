/*
 * On enable, shows the first three missions as unlocked or locked from the saved levels_unlocked
 * count at 30 levels per mission. For example, 45 gives index 1, so missions 0 and 1 unlock; both
 * arrays need at least three entries.
 */
using UnityEngine;

public class mission_sel_locking : MonoBehaviour {

	public GameObject[] mission_locked;
	public GameObject[] mission_unlocked;
	public static int levels_in_mission=30;
	int levels_unlocked=1;
	void OnEnable()
	{
		levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");
		int unlocked_mission_index = levels_unlocked / levels_in_mission;

		for (int i = 0; i < 3; i++)
		{
			if (i <= unlocked_mission_index)
			{
				mission_unlocked[i].SetActive(true);
				mission_locked[i].SetActive(false);
			}
			else
			{
				mission_unlocked[i].SetActive(false);
				mission_locked[i].SetActive(true);
			}
		}
		Camera.main.SendMessage("Click");
	}

}
