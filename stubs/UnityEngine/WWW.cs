// Part of the Unity engine stand-in: WWW fetches its address at the start of the next frame, a file:// address from
// the disk and http(s) over the network; error says why a fetch failed (null once it succeeded), text is what came back.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW : YieldInstruction, IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		readonly AsyncOperation op;
		string body = "", failure;

		public WWW(string url)
		{
			this.url = url;
			op = new AsyncOperation(Fetch);
		}

		void Fetch()
		{
			try
			{
				Uri address = new Uri(url);
				if (address.IsFile)
					body = File.ReadAllText(address.LocalPath);
				else
					using (HttpResponseMessage response = http.GetAsync(address).Result)
					{
						body = response.Content.ReadAsStringAsync().Result;
						if (!response.IsSuccessStatusCode)
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
			}
			catch (Exception e)
			{
				failure = (e is AggregateException ? e.InnerException : e).Message;
			}
		}

		public string url { get; private set; }
		public bool isDone { get { return op.isDone; } }
		public float progress { get { return op.progress; } }
		public string error { get { return isDone ? failure : null; } }
		public string text { get { return isDone ? body : ""; } }
		internal override bool keepWaiting { get { return !isDone; } }
		public void Dispose() { }
	}
}
