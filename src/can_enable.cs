/*
 * Hides the object it sits on, on Start and again each time it is enabled, based on saved
 * PlayerPrefs and static flags. Remove-ads buttons are hidden only once RemoveAds is 1. Other
 * objects are also hidden outside a dev release (unless allowed without the date), or when the
 * saved country matches and the country check is not ignored.
 */
using UnityEngine;

public class can_enable : MonoBehaviour {

	public bool is_language_changer_button;
	public bool can_show_without_date;
	public bool is_remove_button;


	void Start () {
		// Remove-ads buttons return here, so the date and country checks below never apply to
		// them.
		if(is_remove_button){
			if(PlayerPrefs.GetInt ("RemoveAds") == 1){
				gameObject.SetActive (false);
				return;
			}
			return;
		}
		if(!can_show_without_date){
			if(!read_date.dev_release){
				gameObject.SetActive (false);
			}
		}
		if ( !preloadingscene.ignore_country && PlayerPrefs.GetString ("which_country") == "Pakistan") {
			gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("RemoveAds") == 1) {
			gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Repeats the Start checks so that an object re-activated later is checked again.
	/// </summary>
	void OnEnable () {
		if( is_remove_button ) {
			if( PlayerPrefs.GetInt ("RemoveAds") == 1 ) {
				gameObject.SetActive (false);
				return;
			}
			return;
		}
		if(!can_show_without_date)
		{
			if (!read_date.dev_release) {
				gameObject.SetActive (false);
			}
		}
		if ( !preloadingscene.ignore_country && PlayerPrefs.GetString ("which_country") == "Pakistan") {
			gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("RemoveAds") == 1) {
			gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Hides the object once RemoveAds is 1, but language-changer buttons stay visible.
	/// </summary>
	public void disable_obj()
	{
		if (PlayerPrefs.GetInt ("RemoveAds") == 1 && !is_language_changer_button) {
			gameObject.SetActive (false);
		}
	}
}
