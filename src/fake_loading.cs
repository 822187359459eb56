/*
 * Fills an Image from empty to full over a duration read from PlayerPrefs, then calls now_start on
 * the preloadingscene script. The fill restarts from zero each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class fake_loading : MonoBehaviour
{
    public Image buttonToLoad;
    private float originalTime;
    float timeToLoad = 5f;
    bool canRun = true;
    public preloadingscene preloadingscene_script;

    void OnEnable()
    {
        AssignImage(this.gameObject);
        originalTime = timeToLoad;
        // The stored value replaces the 5-second default set just above. For example, a stored 3
        // gives half fill at 1.5 s and finishes after 3 s.
        originalTime =   PlayerPrefs.GetFloat("fake_loading_time_factor");
        timeToLoad = 0;
    }

    public void AssignImage(GameObject loadImageFrom)
    {
        buttonToLoad.type = Image.Type.Filled;
        buttonToLoad.fillAmount = 0;
        canRun = true;
    }

    void Update()
    {
        if (canRun)
        {
            timeToLoad += Time.deltaTime;
            buttonToLoad.fillAmount = timeToLoad / originalTime;
            if (timeToLoad > originalTime)
            {
                // canRun is cleared before the call, so now_start runs once per enable.
                canRun = false;
                preloadingscene_script.now_start();
            }
        }

    }
}
