/*
 * Moves an on-screen crosshair and turns a turret from touch drags, on Android and iPhone only. A
 * touch that begins on the shoot button is tracked, and moves from any other finger shift the
 * crosshair position within screen bounds. Comparing the new x with the last x picks a right, left
 * or stop call on the child turret controller, and start_lerping is called afterward.
 */
using UnityEngine;

public class Turret_Mouse_Look : MonoBehaviour
{
    public static float sensitivity = 2f;
    public GameObject crossHair;
    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }
    private float last_position_x;
    public RotationAxes axes;

    public float sensitivityX = 15f;
    public float sensitivityY = 15f;

    public float positionX;
    public float positionY;
    public GameObject shoot_obj;
    public GUITexture shoot_tex;

    [HideInInspector]
    public Crew_Turret_Controller turret_Controller;

    void Awake()
    {
        // The crosshair position starts at the screen centre.
        positionX = Screen.width / 2;
        positionY = Screen.height / 2;
    }

    void FixedUpdate()
    {

        if (!turret_Controller)
        {
            // The controller is looked up among the children on each step until one is found.
            turret_Controller = GetComponentInChildren<Crew_Turret_Controller>();
        }
        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            if (Input.touchCount > 0)
            {
                foreach (Touch touch in Input.touches)
                {
                    // Only a touch that begins on the shoot button is tracked, and the tracked
                    // finger never steers.
                    if (touch.phase == TouchPhase.Began && finger_id == -1 && shoot_tex.HitTest(touch.position))
                    {
                        finger_id = touch.fingerId;
                    }
                    if ((touch.phase == TouchPhase.Moved) && finger_id != touch.fingerId && axes == RotationAxes.MouseXAndY)
                    {
                        // FOV 60 gives 0.1, so a 30-pixel drag with sensitivity 2 moves the
                        // position 6 pixels.
                        float Inverse_FOV = Camera.main.fieldOfView / 600;
                        sensitivityX = Inverse_FOV;
                        positionX += touch.deltaPosition.x * sensitivityX * sensitivity;
                        sensitivityY = Inverse_FOV;
                        positionY += touch.deltaPosition.y * sensitivityX * sensitivity;
                        // On each axis, the position stays between a quarter of the screen size
                        // and the far edge. Integer division applies, so a 1080-wide screen gives
                        // 270.
                        positionX = Mathf.Clamp(positionX, Screen.width / 4, Screen.width);
                        positionY = Mathf.Clamp(positionY, Screen.height / 4, Screen.height);
                        // last_position_x holds the last x. The turret stops only when x is unchanged.
                        if (positionX > last_position_x)//right
                        {
                            last_position_x = positionX;
                            turret_Controller.RotateRight();
                        }
                        else if (positionX < last_position_x)//left
                        {
                            last_position_x = positionX;
                            turret_Controller.RotateLeft();
                        }
                        else if (positionX - last_position_x < 0.5f || last_position_x - positionX < 0.5f)
                        {
                            turret_Controller.STOPMovement();
                        }
                        // Vector3.Lerp clamps t to 1, so the crosshair is placed on the target
                        // each step.
                        crossHair.transform.position = Vector3.Lerp(crossHair.transform.position, new Vector3(positionX, positionY, 0), 5.0f);

                        turret_Controller.start_lerping();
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
        }
    }
    int finger_id = -1;
}
