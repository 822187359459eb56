using UnityEngine;
using UnityEngine.UI;

/// Attach this to a UI Text to make a frames/second indicator.
///
/// It calculates frames/second over each updateInterval,
/// so the display does not keep changing wildly.
///
/// It is also fairly accurate at very low FPS counts (<10).
/// We do this not by simply counting frames per interval, but
/// by accumulating FPS for each frame. This way we end up with
/// correct overall FPS even if the interval renders something like
/// 5.5 frames.

public class HUDFPS : MonoBehaviour
{
    double updateInterval = 1.0F;
    double accum = 0;
    double frames = 0;
    double timeleft;
    public static double frame_rates = 0;
    public static double frame_counter = 0;
    // Use this for initialization
    void Start()
    {
        if (Debug.isDebugBuild)
        {
            // In a debug build without a Text, Start returns before timeleft is set. timeleft then
            // starts at 0, so the first frame ends an interval.
            if (!GetComponent<Text>())
            {
                return;
            }
        }
        else
        {
            // In release builds the Text is hidden, but frame rates are still added to the static
            // totals.
            if (GetComponent<Text>())
                GetComponent<Text>().enabled = false;
        }
        timeleft = updateInterval;

    }

    // Update is called once per frame
    void Update()
    {
        // Skipped while timeScale is 0, so paused time does not count.
        if (Time.timeScale > 0)
        {
            timeleft -= Time.deltaTime;
            // Adds each frame's own rate. For example, a deltaTime of 0.02 at timeScale 1 adds 50,
            // and the interval average is accum divided by frames.
            accum += Time.timeScale / Time.deltaTime;
            ++frames;

            // Interval ended - update GUI text and start new interval
            if (timeleft <= 0.0)
            {
                // display two fractional digits (f2 format)
                double fps = accum / frames;
                if (Debug.isDebugBuild && GetComponent<Text>())
                {

                    GetComponent<Text>().text = System.String.Format("{0:F2} FPS", fps);

                    if (fps < 10)
                        GetComponent<Text>().color = Color.red;
                    else if (fps < 30)
                        GetComponent<Text>().color = Color.yellow;
                    else
                        GetComponent<Text>().color = Color.green;
                }

                //check if the fps is not infinity
                if (fps != (double.PositiveInfinity))
                {
                    // frame_rates divided by frame_counter gives the mean of the interval averages
                    // across the session.
                    frame_rates += fps;
                    frame_counter += 1;
                }
                timeleft = updateInterval;
                accum = 0.0;
                frames = 0;
            }
        }
    }

}
