// Helpers for the scene builders: objects, UI elements wired as the inspector would, and blank
// placeholder art (named clips with a length, sprites, curves).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects that the scene builders assemble scenes from. Obj creates and parents a
/// GameObject, and the other helpers add a component to one. Image gives each image a sprite named
/// after its object, and Panel makes an image into a panel. Button attaches the action given to it
/// as a listener. Clips and Sprites number their items by appending "_0", "_1" and so on to the
/// name. Language reads an XML text from the assembly's embedded resources. HouseAds builds three
/// ad components, each with one image per game in the same slot, plus the buttons that call each
/// component.
/// </summary>
public static class Kit
{
	public static GameObject Obj(string name, Transform parent = null, string tag = null)
	{
		var go = new GameObject(name);
		// The false argument keeps the local transform, so a position set afterwards is relative
		// to the parent.
		if (parent != null) go.transform.SetParent(parent, false);
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component
	{
		return Obj(name, parent, tag).AddComponent<T>();
	}

	// A UI panel: an image, inactive unless asked.
	public static GameObject Panel(string name, Transform parent, bool active = false, string tag = null)
	{
		// A panel is an Image object, so it carries a sprite named after itself and shows up in
		// the screen printout.
		GameObject panel = Image(name, parent).gameObject;
		if (tag != null) panel.tag = tag;
		panel.SetActive(active);
		return panel;
	}

	public static Text Text(string name, Transform parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	public static Button Button(string name, Transform parent, Action onClick)
	{
		Button b = Add<Button>(name, parent);
		// A null action gives a button with no listener; the level's rate button is built this way
		// and gets its behaviour from another component.
		if (onClick != null) b.onClick.AddPersistentListener(() => onClick());
		return b;
	}

	public static Image Image(string name, Transform parent)
	{
		Image i = Add<Image>(name, parent);
		// Each image gets its own sprite, named after the object (for example "crosshair").
		i.sprite = Sprite(name);
		return i;
	}

	public static GameObject Prefab(GameObject go) { return Engine.MakePrefab(go); }

	public static AudioClip Clip(string name, float length = 1f) { return new AudioClip(name, length); }
	public static AudioClip[] Clips(string name, int count, float length = 1f)
	{
		var clips = new AudioClip[count];
		// With name "bg_voice" and count 3 this gives clips "bg_voice_0", "bg_voice_1" and
		// "bg_voice_2", all of the same length.
		for (int i = 0; i < count; i++) clips[i] = Clip(name + "_" + i, length);
		return clips;
	}
	public static Sprite Sprite(string name) { return new Sprite { name = name }; }
	public static Sprite[] Sprites(string name, int count)
	{
		var sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = Sprite(name + "_" + i);
		return sprites;
	}
	/// <summary>
	/// A linear ramp, from value 0 at time 0 to value 1 at time 1.
	/// </summary>
	public static AnimationCurve Curve() { return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)); }

	// The language files shipped with the game's code.
	public static TextAsset Language(int index)
	{
		using Stream s = typeof(Language_Changer_Manager).Assembly.GetManifestResourceStream("Languages/" + index + ".xml");
		// The resource name is "Languages/" plus the index plus ".xml", and the asset is named by
		// the index alone, for example "2".
		using var reader = new StreamReader(s);
		return new TextAsset(reader.ReadToEnd()) { name = index.ToString() };
	}

	// The game's own banners and interstitial, shown where the ad service would show its ads.
	public static GameObject[] HouseAds(Transform canvas)
	{
		custom_banner banner = Add<custom_banner>("custom_banner", canvas);
		custom_banner_timer timer = Add<custom_banner_timer>("custom_banner_timer", canvas);
		Custom_Interstitial interstitial = Add<Custom_Interstitial>("custom_interstitial", canvas);
		string[] games = { "com.example.skydefender", "com.example.harborsiege" };
		// All three arrays have one slot per game, so index i means the same game in the banner,
		// the timed banner and the interstitial.
		banner.banners = new GameObject[games.Length];
		timer.banners = new GameObject[games.Length];
		interstitial.Ads = new GameObject[games.Length];
		for (int i = 0; i < games.Length; i++)
		{
			// A local declared inside the loop body gives each lambda its own copy of the game
			// identifier, so a button opens its own game and not the last one.
			string game = games[i];
			banner.banners[i] = Image("banner_" + i, banner.transform).gameObject;
			Button("banner_" + i + "_open", banner.banners[i].transform, () => banner.open_link(game));
			Button("banner_" + i + "_more", banner.banners[i].transform, () => banner.more_game_pressed_1());
			timer.banners[i] = Image("timed_banner_" + i, timer.transform).gameObject;
			Button("timed_banner_" + i + "_open", timer.banners[i].transform, () => timer.open_link(game));
			interstitial.Ads[i] = Image("interstitial_" + i, interstitial.transform).gameObject;
			Button("interstitial_" + i + "_install", interstitial.Ads[i].transform, () => interstitial.open_game(game));
			Button("interstitial_" + i + "_privacy", interstitial.Ads[i].transform, () => interstitial.open_privacy());
			Button("interstitial_" + i + "_close", interstitial.Ads[i].transform, () => interstitial.close_btn());
			// Every ad image starts inactive, so nothing shows until one of the ad scripts turns
			// an image on.
			banner.banners[i].SetActive(false);
			timer.banners[i].SetActive(false);
			interstitial.Ads[i].SetActive(false);
		}
		// The order is banner, timed banner, interstitial; LevelScene passes this array on to the
		// loading panel's objs.
		return new[] { banner.gameObject, timer.gameObject, interstitial.gameObject };
	}
}
