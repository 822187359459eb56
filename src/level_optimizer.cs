/*
 * Reads a saved frame-rate figure from PlayerPrefs once at Start and deactivates more assigned
 * object groups the lower it is; at 28 or above nothing changes.
 */
using UnityEngine;

public class level_optimizer : MonoBehaviour
{

    public GameObject[] list1;
    public GameObject[] list2;
    public GameObject[] list3;
    public GameObject[] list4;


    void Start()
    {
        TurnOff();
    }

    void TurnOff()
    {
        // An unsaved key reads as 0, which falls in the lowest band and turns all four lists off.
        float total_fps = PlayerPrefs.GetFloat("level_end_total_fps");

        // For example 25 disables list1 only, 20 list1 and list2, and 16 or less all four.
        if (total_fps < 28f && total_fps > 22f)
        {
            foreach (GameObject item in list1)
            {
                item.SetActive(false);
            }
        }
        else if (total_fps <= 22f && total_fps > 16f)
        {
            foreach (GameObject item in list1)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in list2)
            {
                item.SetActive(false);
            }
        }
        else if (total_fps <= 16f)
        {
            foreach (GameObject item in list1)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in list2)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in list3)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in list4)
            {
                item.SetActive(false);
            }
        }
    }
}
