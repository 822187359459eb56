/*
 * When the level list is enabled, reads the saved unlock count and the selected mission, works out
 * how many of that mission's level buttons are open, toggles the matching unlocked and locked
 * objects, and starts the animation on the newest unlocked level.
 */
using UnityEngine;
using UnityEngine.UI;

public class level_selection_locking : MonoBehaviour {
	
	int mission_selected;
	int levels_unlocked = 1;
	public GameObject[] unlocked_levels;
	public GameObject[] locked_levels;
	
	void OnEnable()
	{
		levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");
		mission_selected = main_menu_1.mission_no;
		
		int possible_level_unlocks;
		
		// With levels_in_mission at 5 and 12 levels unlocked: mission 2 gives 12 / 5 = 2, so 12 %
		// 5 = 2 buttons open; mission 3 opens none; mission 1 gets 12, which opens all 5.
		if(levels_unlocked / mission_sel_locking.levels_in_mission == mission_selected)
		{
			possible_level_unlocks = levels_unlocked % mission_sel_locking.levels_in_mission;
		}else if(levels_unlocked / mission_sel_locking.levels_in_mission < mission_selected)
		{
			possible_level_unlocks = 0;
		}else{
			possible_level_unlocks = levels_unlocked;
		}
		
		// b runs from 1 to levels_in_mission, so each array needs at least levels_in_mission + 1
		// entries. Entry 0 is never touched.
		for(int b = 1; b <= mission_sel_locking.levels_in_mission; b ++)
		{
			if(b <= possible_level_unlocks)
			{
				unlocked_levels[b].SetActive(true);
				// Only the button whose overall level number equals levels_unlocked animates. For
				// 12 unlocked in mission 2, that is 2 + 2 * 5, button 2.
				if(levels_unlocked == b + mission_selected * mission_sel_locking.levels_in_mission)
				{
					unlocked_levels[b].GetComponent<Animation>().enabled = true;
				}
			}else{
				unlocked_levels[b].SetActive(false);
				unlocked_levels[b].GetComponent<Animation>().enabled = false;
			}
			
			if(b > possible_level_unlocks)
			{
				locked_levels[b].SetActive(true);
			}else{
				locked_levels[b].SetActive(false);
			}
		}
		
		Camera.main.SendMessage("Click");
	}
}
