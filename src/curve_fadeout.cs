/*
 * Fades a RawImage's alpha up to 1 along an AnimationCurve. Start, and each later OnEnable,
 * records the current colour and builds an opaque target. With QuickSlideOnEnable set, it also
 * drops the alpha to a starting value. Update then lerps the colour toward the target until
 * incrementStep reaches 1.
 */
using UnityEngine;

public class curve_fadeout : MonoBehaviour {

    public AnimationCurve curve;
    bool first_time = true;
    public bool QuickSlideOnEnable = true;
    public Vector3 quickSlideDistance = new Vector3(-200,0,0);
    void OnEnable()
    {

        // first_time stays true until Start runs, so the first enable leaves the setup to Start.
        if (first_time) {
            return;
        }
        this_image = GetComponent<UnityEngine.UI.RawImage>();
        initial_color = this_image.color;
        target_color = new Vector4(initial_color.r, initial_color.g, initial_color.b, 1);
        if (QuickSlideOnEnable)
        {
            this_image.color = new Vector4(initial_color.r, initial_color.g, initial_color.b, 0);
            incrementStep = 0;
        }
    }

    [Range(0, 1)]
    public float speed = 1f;

    Vector3 targetToReach;
    Vector3 currentPosition;
    float incrementStep;
    Transform thisTransform;
    Color initial_color, target_color;
    UnityEngine.UI.RawImage this_image;

    void Start () {
        first_time = false;
        this_image = GetComponent<UnityEngine.UI.RawImage>();
        initial_color = this_image.color;
        target_color = new Vector4(initial_color.r, initial_color.g, initial_color.b, 1);
        if (QuickSlideOnEnable)
        {
            // The first fade starts from half alpha; later re-enables start from zero.
            this_image.color = new Vector4(initial_color.r, initial_color.g, initial_color.b, 0.5f);
            incrementStep = 0;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (incrementStep >= 1)
        {
            return;
        }
        // Time.deltaTime shrinks with timeScale, so when time is nearly stopped a fixed 0.03 per
        // frame is added to keep the fade moving.
        if (Time.timeScale<=0.1f) {
            incrementStep += 0.03f;
            this_image.color = Vector4.Lerp(this_image.color, target_color, incrementStep);
        }
        this_image.color = Vector4.Lerp(this_image.color, target_color, curve.Evaluate(incrementStep));
        // With speed 1 the fade takes about one second of scaled time, and with speed 0.5 about
        // two.
        incrementStep += speed * Time.deltaTime;
    }
}
