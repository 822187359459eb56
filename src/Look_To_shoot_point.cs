using UnityEngine;

public class Look_To_shoot_point : MonoBehaviour
{

    public GameObject cross_Hair;


    bool start_Lerping;

    Vector3 mouseWorldPosition;
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        if (start_Lerping)
        {
            Quaternion newRotation = Quaternion.LookRotation(mouseWorldPosition - transform.position);
            // Each frame turns about 4*deltaTime of the remaining angle, roughly 7% at 60 fps, so
            // it eases in.
            transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * 4);
        }
    }

    public void start_lerping()
    {
        // The depth is the distance in front of the camera: a camera at z -10 gives a point on the
        // z = 0 plane.
        Vector3 mousePosition = new Vector3(cross_Hair.transform.position.x, cross_Hair.transform.position.y, -Camera.main.transform.position.z);
        // The target is fixed here; later crosshair moves are ignored until this is called again.
        mouseWorldPosition = Camera.main.ScreenToWorldPoint(mousePosition);

        start_Lerping = true;
    }
}
