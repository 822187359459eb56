/*
 * Sets the foreground bar's horizontal scale to a 0–100 health value and shifts it left as it
 * shrinks.
 */
using UnityEngine;

public class health_bar_controller : MonoBehaviour 
{
	private UnityEngine.UI.Image fg_image_bar;

	public GameObject fg_object;

	void Awake()
	{
		fg_image_bar =this.gameObject.GetComponent<UnityEngine.UI.Image>();
	}

	public void change_health(int health_value)
	{
		float new_value = health_value/100f;
		new_value = Mathf.Clamp01(new_value);
		
		
		// For 70: the scale is 0.7, the gap 0.3 grows by half to 0.45, and it is negated to -0.45.
		float x_offset = 1-new_value;
		x_offset += x_offset*0.5f;
		
		
		x_offset *= -1f;
			
		fg_object.transform.localScale = new Vector3(new_value , 1 ,1);
		fg_object.transform.localPosition = new Vector3(x_offset , 0 , 0);
	}

}
