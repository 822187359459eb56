// The `preloading` scene: the consent dialog, the fake loading bar, the date and country checks,
// and the objects that live across scenes (language tables; the ads object with game data, links,
// country lookup and the more-games link).
using UnityEngine;
using UnityEngine.UI;

public static class PreloadingScene
{
	public static void Build()
	{
		MainCamera();

		// First, so its Awake (which clears PlayerPrefs) runs before the other Awakes read them.
		preloadingscene preloading = Kit.Add<preloadingscene>("preloading");

		GameObject date_checker = Kit.Obj("date_checker");
		date_checker.AddComponent<read_date>();
		date_checker.AddComponent<read_date_starter>();
		preloading.date_checker = date_checker;

		// Kept across scenes by their own Awake.
		Language_Changer_Manager languages = Kit.Add<Language_Changer_Manager>("language_manager");
		for (int i = 0; i <= 5; i++) languages.languageFiles.Add(Kit.Language(i));

		// The one object kept across scenes by its infinite_object.
		GameObject kept = Kit.Obj("ads_obj", null, "ads_obj");
		kept.AddComponent<infinite_object>();
		kept.AddComponent<ads_manager>();
		kept.AddComponent<game_data>();
		kept.AddComponent<links>().plate_form = links.game_for.android;
		kept.AddComponent<GeoData>();
		kept.AddComponent<remote_more_games>().account_name_is = remote_more_games.account_is.Best_shooting_games;

		Transform canvas = Kit.Add<RectTransform>("canvas").transform;

		GameObject dialog = Kit.Image("consent_dialog", canvas).gameObject;
		Kit.Text("consent_text", dialog.transform, "We show ads. May our ad partners use your data to show ads that suit you?");
		Kit.Button("consent_yes", dialog.transform, () => preloading.yes_consent(true));
		Kit.Button("consent_no", dialog.transform, () => preloading.yes_consent(false));
		preloading.dialog = dialog;

		GameObject loading_panel = Kit.Image("loading_panel", canvas).gameObject;
		Kit.Text("loading_label", loading_panel.transform, "LOADING...");
		Image bar = Kit.Image("loading_bar", loading_panel.transform);
		fake_loading loading = loading_panel.AddComponent<fake_loading>();
		loading.buttonToLoad = bar;
		loading.preloadingscene_script = preloading;
		loading_panel.SetActive(false);
		preloading.loading_panel = loading_panel;
	}

	// The main camera of each scene: Camera, AudioSource and GameManager1 with its clips.
	public static GameObject MainCamera()
	{
		GameObject camera = Kit.Obj("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		GameManager1 sounds = camera.AddComponent<GameManager1>();
		sounds.click_clip = Kit.Clip("click", 0.2f);
		sounds.click2_clip = Kit.Clip("click2", 0.2f);
		sounds.coin_clip = Kit.Clip("coin", 0.5f);
		sounds.button_click_clip = Kit.Clip("button_click", 0.2f);
		return camera;
	}
}
