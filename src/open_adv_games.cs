/*
 * Opens the store listing for a package id: Android and Windows players use the Google Play web
 * page, and iPhone uses the App Store scheme. Other platforms do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class open_adv_games : MonoBehaviour {
	
	void Start () {
		
	}
	
	public void open_link(string pkg_id)
	{
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			Application.OpenURL ("https://play.google.com/store/apps/details?id=" + pkg_id);
		}else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL ("itms-apps://itunes.apple.com/app/id" + pkg_id);
		}
	}
}
