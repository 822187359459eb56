// The game's scenes in build order, each a builder of the objects its scripts look up.
using UnityEngine;

public static class Scenes
{
	public static void RegisterAll()
	{
		Engine.RegisterScene("preloading", PreloadingScene.Build);
		Engine.RegisterScene("main_menu", MainMenuScene.Build);
		Engine.RegisterScene("1", LevelScene.Build);
	}
}
