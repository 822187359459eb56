/*
 * Runs a loading screen. A caller starts an asynchronous scene load by name, and a coroutine polls
 * that load every frame, updating a fill bar and a percent label. Unity holds the load at 0.9
 * progress while activation is off, so the coroutine shows 99% there until counter reaches 15
 * frames, then fills the bar and lets the scene activate. Enabling the object hides each non-null
 * entry in objs and clears the loaded flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loading_text : MonoBehaviour {
    public Text loading_string;
    public GameObject[] objs;
    public Text percentage_loaded;
    public Image loading_bar;
    int changer;
    int looper;
    bool loaded;
    bool next_pressed;
    int counter;
    // Use this for initialization
    void Start() {

    }
    void OnEnable()
    {
        loaded = false;
       
        if (objs.Length != 0)
        {
            foreach (GameObject a in objs)
            {
                if (a != null)
                {
                    a.SetActive(false);
                }

            }
        }

    }

    // Update is called once per frame
    void Update() {

        // looper counts frames; every 8th frame it wraps to 0, bumps changer and calls
        // assign_string, which has an empty body here.
        looper++;
        if (looper >= 8)
        {
            looper = 0;
            changer++;
            assign_string();
        }


    }
    public void start_loading(string scene_name)
    {

        StartCoroutine(AsynchronousLoad(scene_name));
    }
    /// <summary>
    /// Reloads whichever scene is currently active, through the same coroutine.
    /// </summary>
    public void start_loading_loaded()
    {
        string scene_name = SceneManager.GetActiveScene().name;

        StartCoroutine(AsynchronousLoad(scene_name));




    }


    IEnumerator AsynchronousLoad(string scene)
    {
        // Waits one frame before the load begins.
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        // With activation held, progress stops at 0.9 once loading is done, and the scene appears
        // only when the code below sets this back to true.
        ao.allowSceneActivation = false;

        while (!ao.isDone && !loaded)
        {

            // [0, 0.9] > [0, 1]
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            loading_bar.fillAmount = ao.progress;
            // Uses the remapped value, e.g. raw progress 0.45 gives 0.45 / 0.9 = 0.5, so 50%.
            int percent = (int)(progress * 100);
            // Reaching 0.9 means loading has finished but activation is still held, so this branch
            // decides when to release the scene.
            if (ao.progress == 0.9f)
            {
                // counter is a field, so the frames spent at 99% are counted across the loop until
                // it reaches 15; then loaded ends the loop after this pass.
                if (counter >= 15)
                {
                    loaded = true;
                    loading_bar.fillAmount = 1f;
                    ao.allowSceneActivation = true;

                }
                else
                {
                    loading_bar.fillAmount = 0.98f;
                    counter++;
                    percentage_loaded.text = "99%";
                }

            }
            else
            {
                percentage_loaded.text = percent + "%";
            }





            yield return null;

        }
    }

    public void onlick_next_pressed()
    {
        // Next is recorded only after the load has reached the activation step.
        if (loaded)
        {
            next_pressed = true;
        }

    }
    public void assign_string()
    {
    }

}
