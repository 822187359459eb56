// The start: does Unity's part. Sets the platform and screen, registers the scenes, loads the first,
// runs frames of 1/30 s and carries out typed commands, printing every log line of the engine.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	public const float FrameTime = 1f / 30f;
	public static bool quit;

	public static void Main()
	{
		Engine.Log += Console.WriteLine;
		Start();
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
			Execute(line, Console.Out);
	}

	public static void Start()
	{
		Engine.Reset();
		quit = false;
		Application.platform = RuntimePlatform.Android;
		Screen.width = 1280;
		Screen.height = 800;
		Debug.isDebugBuild = false;
		Application.Quitting -= Quit;
		Application.Quitting += Quit;
		Scenes.RegisterAll();
		SceneManager.LoadScene("preloading");
		Frame();
	}

	static void Quit() { quit = true; }

	// A frame that loads a scene is followed by one more, so the new scene's Start calls have run
	// before the next command, as Unity runs them before any input is read.
	public static void Frame()
	{
		int scene = SceneManager.GetActiveScene().buildIndex;
		Engine.Frame(FrameTime);
		if (SceneManager.GetActiveScene().buildIndex != scene) Engine.Frame(FrameTime);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0, n = Mathf.Max(1, (int)Math.Round(seconds / FrameTime)); i < n && !quit; i++) Frame();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Execute(string line, TextWriter output)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "click":
			case "hold":
				Button button = Find<Button>(w[1]);
				if (button == null) { output.WriteLine("no active button " + w[1]); return; }
				if (w[0] == "click") { button.onClick.Invoke(); Frame(); return; }
				Engine.Hold(button, true);
				Wait(Number(w[2]));
				Engine.Hold(button, false);
				Frame();
				return;
			case "drag":
				Drag(Number(w[1]), Number(w[2]));
				return;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Frame();
				return;
			case "slide":
				Slider slider = Find<Slider>(w[1]);
				if (slider == null) { output.WriteLine("no active slider " + w[1]); return; }
				slider.value = Number(w[2]);
				Frame();
				return;
			case "wait":
				Wait(Number(w[1]));
				return;
			case "screen":
				PrintScreen(output);
				return;
			case "prefs":
				foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key)) output.WriteLine(p.Key + " = " + p.Value);
				return;
			case "quit":
				quit = true;
				return;
			default:
				output.WriteLine("commands: click NAME | hold NAME SECONDS | drag DX DY | key F | slide NAME VALUE | wait SECONDS | screen | prefs | quit");
				return;
		}
	}

	public static T Find<T>(string name) where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
	}

	// One finger moved by (dx, dy) pixels over five frames, from the middle of the screen. While the
	// level list is open, its scroll view takes the drag: the list moves by dx.
	static void Drag(float dx, float dy)
	{
		const int steps = 5;
		levelSelection_Scroll list = UnityEngine.Object.FindObjectsOfType<levelSelection_Scroll>().FirstOrDefault();
		if (list != null)
		{
			list.StartDrag();
			for (int i = 0; i < steps; i++)
			{
				list.panel.anchoredPosition = new Vector2(list.panel.anchoredPosition.x + dx / steps, list.panel.anchoredPosition.y);
				Frame();
			}
			list.EndDrag();
			Frame();
			return;
		}
		var pos = new Vector2(Screen.width / 2f, Screen.height / 2f);
		var delta = new Vector2(dx / steps, dy / steps);
		Engine.SetTouches(new Touch { fingerId = 0, position = pos, phase = TouchPhase.Began });
		Frame();
		for (int i = 0; i < steps; i++)
		{
			pos = new Vector2(pos.x + delta.x, pos.y + delta.y);
			Engine.SetTouches(new Touch { fingerId = 0, position = pos, deltaPosition = delta, phase = TouchPhase.Moved });
			Frame();
		}
		Engine.SetTouches(new Touch { fingerId = 0, position = pos, phase = TouchPhase.Ended });
		Frame();
		Engine.SetTouches();
	}

	// The text stand-in for the renderer: the active UI objects, their texts and fill amounts.
	public static void PrintScreen(TextWriter output)
	{
		output.WriteLine("scene " + SceneManager.GetActiveScene().name);
		foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
			PrintUi(root.transform, 0, output);
	}

	static void PrintUi(Transform t, int depth, TextWriter output)
	{
		if (!t.gameObject.activeInHierarchy) return;
		string what = "";
		if (t.GetComponent<Text>() is Text text && text.enabled) what += " \"" + text.text + "\"";
		if (t.GetComponent<Image>() is Image image && image.enabled)
		{
			if (image.type == Image.Type.Filled) what += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
			if (image.color.r < 1 || image.color.g < 1 || image.color.b < 1)
				what += string.Format(CultureInfo.InvariantCulture, " color ({0:0.##}, {1:0.##}, {2:0.##})", image.color.r, image.color.g, image.color.b);
		}
		if (t.GetComponent<levelSelection_Scroll>() is levelSelection_Scroll list) what += " x " + list.panel.anchoredPosition.x.ToString("0", CultureInfo.InvariantCulture);
		if (t.GetComponent<Slider>() is Slider slider) what += " value " + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
		if (t.GetComponent<Button>() != null) what += " [button]";
		bool ui = what != "" || t.GetComponent<RectTransform>() != null || t.GetComponent<Image>() != null;
		if (ui) output.WriteLine(new string(' ', 2 * depth + 2) + t.name + what);
		foreach (Transform child in t) PrintUi(child, ui ? depth + 1 : depth, output);
	}
}
