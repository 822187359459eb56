/*
 * Turns a camera in yaw and pitch in two phases, driven from FixedUpdate. Start reads yaw limits
 * and a starting yaw from the object tagged env, saves them, and opens wide working limits.
 * FixedUpdate first swings the yaw toward that starting value; on arrival it sets the static flag
 * and restores the saved limits. After that, on Android and iPhone only, one tracked finger drags
 * target angles, and the real angles ease toward those targets with a small random drift added.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
    /// <summary>
    /// Shared multiplier on touch drag, applied on top of the FOV-derived per-axis sensitivity.
    /// </summary>
    public static float sensitivity = 1f;

    private int side;

    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }

    public RotationAxes axes;

    public float sensitivityX = 15f;

    public float sensitivityY = 15f;


    public float minimumX = -360f;

    public float maximumX = 360f;

    public float minimumX_temp = -360f;

    public float maximumX_temp = 360f;

    public float minimumX_left = -360f;

    public float maximumX_left = 360f;

    public float minimumY = -60F;
    public float maximumY = 60F;

    float rotationY;
    float rotationX = 0F;

    public float rotationXtemp;
    public float rotationYtemp;

    /// <summary>
    /// Static, so every instance shares it: false runs the intro swing and true enables touch
    /// control. Awake resets it to false.
    /// </summary>
    public static bool is_flag_ignore_limit = false;
    public float noiseX = 0.1f;
    public float noiseY = 0.1f;
    float noisedeltaX;
    float noisedeltaY;

    float start_x_rot_value;
    float start_x_rot_value_temp;
    float start_x_rot_value_left;

    /// <summary>
    /// These hold the real limits saved in Start, while the working minimum and maximum fields are
    /// widened for the intro swing.
    /// </summary>
    float x_max_limit;
    float x_min_limit;
    float y_min_limit;
    float y_max_limit;

    InGameGUI gui_script;
    public GUITexture touch_moving_tex;
    public GameObject slider_obj;
    public GUITexture slider_tex;
    void Awake()
    {
        is_flag_ignore_limit = false;
        start_x_rot_value = 35f;
    }
    // Use this for initialization
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("env") != null)
        {
            array_start_pos env_script = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>();
            // The env vector is read as x for maximum yaw, y for minimum yaw and z for starting
            // yaw.
            minimumX = env_script.rot_x_limits.y;
            maximumX = env_script.rot_x_limits.x;
            start_x_rot_value = env_script.rot_x_limits.z;
            start_x_rot_value_temp = start_x_rot_value;
        }

        x_min_limit = minimumX;
        x_max_limit = maximumX;
        minimumX_temp = minimumX;
        maximumX_temp = maximumX;

        y_min_limit = minimumY;
        y_max_limit = maximumY;

        // These wide limits apply only during the intro swing. The saved ones come back when it
        // ends.
        minimumX = -360f;
        maximumX = 360f;
        minimumY = 0F;
        maximumY = 40F;
        // An object tagged ingamegui must exist, because FixedUpdate reads gui_script on every
        // step.
        gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
    }

    void FixedUpdate()
    {
        // Camera control runs only while the GUI's Mode is 0.
        if (gui_script.Mode != 0)
        {
            return;
        }

        if (is_flag_ignore_limit == false)
        {
            // Yaw moves at 300 degrees per second. For example, going from 0 toward 35 with a 0.02
            // s step gains 6 per step and arrives on the sixth step. There MoveTowards returns the
            // target exactly, so the equality check below holds.
            rotationXtemp = Mathf.MoveTowards(rotationXtemp, start_x_rot_value, 300 * Time.deltaTime);
            rotationX = rotationXtemp;
            // Pitch closes a third of the gap to its target each step, scaled by timeScale.
            rotationY += (rotationYtemp - rotationY) / 3 * Time.timeScale;

            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
            rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);

            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(rotationY, rotationX, 0)), 100f * Time.deltaTime);

            // On arrival, switch to touch control and put back the limits saved in Start.
            if (rotationXtemp == start_x_rot_value)
            {
                is_flag_ignore_limit = true;
                minimumX = x_min_limit;
                maximumX = x_max_limit;

                minimumY = y_min_limit;
                maximumY = y_max_limit;
            }
        }
        else
        {
            // Touch control exists only on Android and iPhone.
            if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
            {
                if (Input.touchCount > 0)
                {
                    foreach (Touch touch in Input.touches)
                    {
                        // A touch on the visible slider ends the whole step, which also skips the
                        // target clamps below.
                        if (slider_obj.activeInHierarchy && slider_tex.HitTest(touch.position))
                        {
                            return;
                        }
                        // The first finger to begin while none is tracked becomes the one that
                        // steers.
                        if (touch.phase == TouchPhase.Began && finger_id == -1)
                        {
                            finger_id = touch.fingerId;
                        }
                        if ((touch.phase == TouchPhase.Moved) && touch.fingerId == finger_id && axes == RotationAxes.MouseXAndY)
                        {
                            // Drag sensitivity shrinks as the view zooms in. FOV 60 gives 0.1, so
                            // a 20-pixel drag with sensitivity 1 adds 2 degrees to the target.
                            float Inverse_FOV = Camera.main.fieldOfView / 600;
                            sensitivityX = Inverse_FOV;
                            // Noise eases a hundredth of the way toward a random cosine-scaled
                            // value each step. This gives a slow drift that is added to the
                            // target.
                            noisedeltaX += ((Mathf.Cos(Time.time) * (Random.Range(-10, 10) / 5f) * noiseX) - noisedeltaX) / 100 * Time.timeScale;
                            rotationXtemp += touch.deltaPosition.x * sensitivityX * sensitivity + noisedeltaX;
                            rotationX += (rotationXtemp - rotationX) / 3 * Time.timeScale;

                            rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);
                            sensitivityY = Inverse_FOV;
                            noisedeltaY += ((Mathf.Sin(Time.time) * (Random.Range(-10, 10) / 5f) * noiseY) - noisedeltaY) / 100 * Time.timeScale;
                            rotationYtemp += touch.deltaPosition.y * sensitivityY * sensitivity + noisedeltaY;
                            rotationY += (rotationYtemp - rotationY) / 3 * Time.timeScale;

                            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

                            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(-rotationY, rotationX, 0), 9f * Time.deltaTime);
                        }

                        if (touch.phase == TouchPhase.Ended && touch.fingerId == finger_id)
                        {
                            finger_id = -1;
                        }
                    }
                }
                else
                {
                    finger_id = -1;
                }
                // Targets are held inside the saved limits, so they cannot run past what the
                // clamped real angles can reach.
                if (rotationXtemp < x_min_limit)
                {
                    rotationXtemp = x_min_limit;
                }
                else if (rotationXtemp > x_max_limit)
                {
                    rotationXtemp = x_max_limit;
                }
                if (rotationYtemp > y_max_limit)
                {
                    rotationYtemp = y_max_limit;
                }
                else if (rotationYtemp < y_min_limit)
                {
                    rotationYtemp = y_min_limit;
                }
            }
        }
    }
    int slider_finger_id = -1;
    /// <summary>
    /// Id of the steering finger, or -1 when no finger is tracked.
    /// </summary>
    int finger_id = -1;
}
