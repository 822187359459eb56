/*
 * Runs a horizontal level-select strip whose panel is eased by lerping toward button positions.
 * OnEnable reads the unlocked level index from PlayerPrefs and removes the physics components from
 * the earlier entries. It also saves the current entry's collider size. While start is set, Update
 * slides the panel toward the last button until the current entry's collider comes within 0.2 of
 * mid_coll. At that point the auto-scroll stops, speed rises and that entry's physics is removed.
 * When not dragging, the panel is pulled back inside the first and last button positions, and
 * OnDisable rebuilds the removed components.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelSelection_Scroll : MonoBehaviour {

	public Collider2D mid_coll;
	public GameObject[] unlocked;
	private float speed = 1.0f;
	public RectTransform panel;
	public Button[] bttn;
	public RectTransform center;
	private bool dragging;

	private int unlocked_level_number ;

	private float coll_size_x;
	private float coll_size_y;
	private bool start;

	void Start () 
	{

	}
		
	void OnEnable()
	{	
		panel.anchoredPosition = new Vector2(0 , 0);
		start = true;

		unlocked_level_number = PlayerPrefs.GetInt("levels_unlocked");

		// The saved size lets OnDisable rebuild the removed colliders at their original
		// dimensions.
		coll_size_x = unlocked[unlocked_level_number].GetComponent<BoxCollider2D>().size.x;
		coll_size_y = unlocked[unlocked_level_number].GetComponent<BoxCollider2D>().size.y;

		// The loop starts at 1, so entry 0 is never stripped; only entries below the unlocked
		// index lose their Rigidbody2D and BoxCollider2D.
		for(int i=1; i<unlocked_level_number; i++)
		{
			if(i < unlocked_level_number) 
		{
			Destroy(unlocked[i].GetComponent<Rigidbody2D>());
			Destroy(unlocked[i].GetComponent<BoxCollider2D>());     

  		}

	  }

		speed = 0.1f;
	}

	void Update () 
	{
		// After the collider is destroyed this check fails, so the stop happens once per enable.
		if(unlocked[unlocked_level_number].GetComponent<Collider2D>() != null)
		{
			float dist = unlocked[unlocked_level_number].GetComponent<Collider2D>().Distance(mid_coll).distance;
			if( dist < 0.2)
			{
				start = false;
				speed = 10f;
				Destroy(unlocked[unlocked_level_number].GetComponent<Rigidbody2D>());
				Destroy(unlocked[unlocked_level_number].GetComponent<BoxCollider2D>());
			}
		}

		if(start)
			LerpToBttn( -bttn[bttn.Length - 1].GetComponent<RectTransform>().anchoredPosition.x);
		
		if(!dragging)
		{		
			// The panel offset is the negated button position: to show a button at x=300, the
			// panel sits at -300.
			if(panel.anchoredPosition.x > -bttn[0].GetComponent<RectTransform>().anchoredPosition.x)
			{
				LerpToBttn(-bttn[0].GetComponent<RectTransform>().anchoredPosition.x);		
			}
			else if(panel.anchoredPosition.x < -bttn[bttn.Length - 1].GetComponent<RectTransform>().anchoredPosition.x)
			{
				LerpToBttn(-bttn[bttn.Length - 1].GetComponent<RectTransform>().anchoredPosition.x);
			}		
		}	
	}

	void OnDisable()
	{
		for(int i=1; i<unlocked.Length; i++)
		{
			if(unlocked[i].GetComponent<Rigidbody2D>() == null)
			{
				unlocked[i].AddComponent<Rigidbody2D>();
			}

			if(unlocked[i].GetComponent<BoxCollider2D>() == null)
			{
				unlocked[i].AddComponent<BoxCollider2D>();
				unlocked[i].GetComponent<BoxCollider2D>().size = new Vector2(coll_size_x , coll_size_y);
			}
		}
	}

	public void LerpToBttn(float position)
	{
		float newX;

		// With time nearly paused, deltaTime is near zero, so a fixed 0.2 factor moves the panel a
		// fifth of the remaining gap each frame.
		if(Time.timeScale >= 0.1f)
			newX = Mathf.Lerp(panel.anchoredPosition.x,position , Time.deltaTime * speed);
		else
			newX = Mathf.Lerp(panel.anchoredPosition.x,position , 0.2f);


		Vector2 newPosition = new Vector2(newX,panel.anchoredPosition.y);
		panel.anchoredPosition = newPosition;
	}
	
	public void StartDrag()
	{
		dragging = true;
	}
	public void EndDrag()
	{
				dragging = false;

	}
}
