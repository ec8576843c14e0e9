// Stand-in for the engine's WWW: offline unless GAME_WWW_HOST points the url's host at this
// machine, where a real HTTP GET is made in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IEngineWait
	{
		static readonly HttpClient client = new HttpClient();
		readonly string url;
		volatile bool m_isDone;

		public byte[] bytes { get; private set; } = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public string error { get; private set; }
		public bool isDone { get { return m_isDone; } }
		public AudioClip audioClip { get { return AudioClip.Blank(Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath)); } }
		bool IEngineWait.keepWaiting { get { return !m_isDone; } }

		public WWW(string _url)
		{
			url = _url;
			string host = Environment.GetEnvironmentVariable("GAME_WWW_HOST");
			if (string.IsNullOrEmpty(host))
			{
				error = "offline";
				m_isDone = true;
				return;
			}
			// A server on this machine answers at once: waiting for it (a little) keeps runs repeatable.
			Task.Run(() => Get(host.TrimEnd('/') + new Uri(_url).PathAndQuery)).Wait(2500);
		}

		async Task Get(string _target)
		{
			try
			{
				using (HttpResponseMessage r = await client.GetAsync(_target))
				{
					bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode)
						error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			m_isDone = true;
		}

		public static string EscapeURL(string _s)
		{
			return Uri.EscapeDataString(_s).Replace("%20", "+");
		}
	}
}
