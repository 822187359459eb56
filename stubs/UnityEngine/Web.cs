// Stand-in for Unity's web requests: UnityEngine.Networking.UnityWebRequest (Get, SendWebRequest) and
// the older UnityEngine.WWW. Each makes a real HTTP GET (5 s timeout) and waits for its answer or
// failure before the frame goes on, so a run gives the same frames however fast the frames go.
// Setting: the environment variable GAME_HOSTS, e.g. "host=127.0.0.1:8080,other=127.0.0.1:9000", sends
// requests for a listed host name as plain HTTP to that address on this machine, with the original
// Host header. Without it, on a machine without internet, requests end in their error path.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		public string text { get; private set; } = "";
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public override bool keepWaiting { get { return !isDone; } }

		public WWW(string url)
		{
			WebFetch.Get(url).ContinueWith(t =>
			{
				text = t.Result.text;
				if (t.Result.status >= 400) error = t.Result.status + " " + t.Result.reason;
				else error = t.Result.failure;
				isDone = true;
			}).Wait();
		}
	}

	internal static class WebFetch
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		internal struct Answer { public string text, reason, failure; public int status; }

		internal static Task<Answer> Get(string url)
		{
			Engine.Write("web request: GET " + url);
			return Task.Run(async () =>
			{
				try
				{
					var uri = new Uri(url);
					var request = new HttpRequestMessage(HttpMethod.Get, Route(uri));
					request.Headers.Host = uri.Authority;
					using HttpResponseMessage response = await client.SendAsync(request);
					string body = await response.Content.ReadAsStringAsync();
					return new Answer { text = body, status = (int)response.StatusCode, reason = response.ReasonPhrase };
				}
				catch (Exception e)
				{
					return new Answer { text = "", failure = e.Message };
				}
			});
		}

		// The address GAME_HOSTS gives the URL's host name, as plain HTTP; otherwise the URL itself.
		static Uri Route(Uri uri)
		{
			string hosts = Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "";
			foreach (string entry in hosts.Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] pair = entry.Split('=', 2);
				if (pair.Length == 2 && string.Equals(pair[0].Trim(), uri.Host, StringComparison.OrdinalIgnoreCase))
					return new Uri("http://" + pair[1].Trim() + uri.PathAndQuery);
			}
			return uri;
		}
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text { get; internal set; } = "";
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation { }

	public class UnityWebRequest
	{
		readonly string url;
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get; private set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		UnityWebRequest(string url) { this.url = url; }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			var op = new UnityWebRequestAsyncOperation();
			WebFetch.Get(url).ContinueWith(t =>
			{
				downloadHandler.text = t.Result.text;
				isNetworkError = t.Result.failure != null;
				isHttpError = t.Result.status >= 400;
				op.progress = 1f;
				op.isDone = true;
			}).Wait();
			return op;
		}
	}
}
