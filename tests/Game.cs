// Test helper: a fresh start of the host for each test, as a new run of the game would be, with the
// log collected and the scripts' static state back at its initial values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Game : IDisposable
{
	public readonly List<string> log = new List<string>();

	public Game(Action<Game> beforeStart = null)
	{
		ResetStatics(typeof(Language_Changer_Manager).Assembly);
		Engine.Reset();
		Engine.Log += log.Add;
		beforeStart?.Invoke(this);
		Host.Start();
	}

	public void Dispose() { Engine.Log -= log.Add; }

	// Runs typed commands as the host reads them; returns what they printed.
	public string Run(params string[] commands)
	{
		var output = new StringWriter();
		foreach (string c in commands) Host.Execute(c, output);
		return output.ToString();
	}

	public bool Logged(string text) { return log.Any(l => l.Contains(text)); }

	public static T Find<T>(string name) where T : Component { return Host.Find<T>(name); }

	static List<(FieldInfo field, object value)> initialStatics;

	// The scripts' static fields as a new process has them: taken once before any game code runs,
	// put back before each test.
	static void ResetStatics(Assembly assembly)
	{
		initialStatics ??= assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly)
			.Select(f => (f, f.GetValue(null))).ToList();
		foreach (var (field, value) in initialStatics)
			field.SetValue(null, value is Array a ? a.Clone() : value);
	}
}
