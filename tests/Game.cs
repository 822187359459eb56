// Test helper: a fresh start of the host for each test, as a new run of the game would be, with the
// log collected and the scripts' static state back at its initial values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public class Game : IDisposable
{
	public readonly List<string> log = new List<string>();

	// Every host the game asks (the country lookup, the more-games page) is answered from this
	// machine's loopback, through GAME_HOSTS, as a phone online would be.
	static readonly int web_port = StartWebAnswers();
	readonly string hosts = Environment.GetEnvironmentVariable("GAME_HOSTS");

	public Game(Action<Game> beforeStart = null)
	{
		Environment.SetEnvironmentVariable("GAME_HOSTS", "geoip-db.com=127.0.0.1:" + web_port + ",www.moregames.example=127.0.0.1:" + web_port);
		ResetStatics(typeof(Language_Changer_Manager).Assembly);
		Engine.Reset();
		PlayerPrefs.DeleteAll();	// a new install; what beforeStart saves stands for an earlier run
		Engine.Log += log.Add;
		beforeStart?.Invoke(this);
		Host.Start();
	}

	public void Dispose()
	{
		Engine.Log -= log.Add;
		Environment.SetEnvironmentVariable("GAME_HOSTS", hosts);
	}

	static int StartWebAnswers()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		new Thread(() =>
		{
			while (true)
			{
				using TcpClient client = listener.AcceptTcpClient();
				var reader = new StreamReader(client.GetStream());
				string path = reader.ReadLine().Split(' ')[1];
				while (reader.ReadLine() != "") { }
				string body = path == "/json/" ? "{\"country_code\":\"DE\",\"country_name\":\"Germany\",\"city\":null}"
					: "https://play.google.com/store/apps/developer?id=Example+Studio";
				byte[] answer = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\nConnection: close\r\n\r\n" + body);
				client.GetStream().Write(answer, 0, answer.Length);
			}
		}) { IsBackground = true }.Start();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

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
