/*
 * Fades a UI Image's alpha from initial_offset toward final_offset along an AnimationCurve, then
 * can deactivate itself and activates next_obj once when done. Start prepares the first run, and
 * OnEnable repeats that setup on each later enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class curve_fadeout_image : MonoBehaviour
{
	public AnimationCurve curve;
	Vector3 targetToReach;
	Vector3 currentPosition;
	[HideInInspector]public float incrementStep;
	Transform thisTransform;
	
	[Range(0.0f, 1.0f)]public float speed = 1f;
	public bool QuickSlideOnEnable = true;
	public Vector3 quickSlideDistance = new Vector3(-200, 0, 0);
	bool first_time = true;
	public float initial_offset = 0.5f;
	public float final_offset = 1f;
	public bool should_disable;
	public GameObject[] next_obj;
	bool once;
	
	Color initial_color;
	Color target_color;
	UnityEngine.UI.Image this_image;
	
	void OnEnable()
	{
		// The first enable comes before Start, which does this setup itself, so it is skipped
		// here.
		if (first_time)
		{
			return;
		}
		
		once = false;
		// next_obj stays hidden until the fade reaches 1.
		if(next_obj.Length != 0)
		{
			foreach(GameObject obj in next_obj)
			{
				obj.SetActive(false);
			}
		}
		
		this_image = GetComponent<UnityEngine.UI.Image>();
		initial_color = this_image.color;
		target_color = new Vector4(initial_color.r, initial_color.g, initial_color.b, final_offset);
		
		if(QuickSlideOnEnable)
		{
			this_image.color = new Vector4(initial_color.r, initial_color.g, initial_color.b, 
										   initial_offset);
			incrementStep = 0;
		}
	}
	
	void Start()
	{
		first_time = false;
		this_image = GetComponent<UnityEngine.UI.Image>();
		initial_color = this_image.color;
		target_color = new Vector4(initial_color.r, initial_color.g, initial_color.b, final_offset);
		
		if(QuickSlideOnEnable)
		{
			this_image.color = new Vector4(initial_color.r, initial_color.g, initial_color.b, 
										   initial_offset);
			incrementStep = 0;
		}
	}
	
	void Update()
	{
		// once makes sure next_obj is activated only a single time per enable.
		if(incrementStep >= 1.0f)
		{
			if(should_disable)
			{
				gameObject.SetActive(false);
			}
			
			if(!once)
			{
				once = true;
				if(next_obj.Length != 0)
				{
					foreach(GameObject obj in next_obj)
					{
						obj.SetActive(true);
					}
				}
			}
			return;
		}
		
		// With timeScale at or below 0.9, each frame adds a fixed 0.03, so at timeScale 0 the fade
		// ends after about 34 frames even though deltaTime is 0.
		if(Time.timeScale <= 0.9f)
		{
			incrementStep += 0.03f;
			this_image.color = Vector4.Lerp(this_image.color, target_color, incrementStep);
		}
		// The Lerp starts from the current color each frame, so progress builds on the previous
		// frame's result.
		this_image.color = Vector4.Lerp(this_image.color, target_color, curve.Evaluate(incrementStep));
		incrementStep += speed * Time.deltaTime;
	}
	
}
