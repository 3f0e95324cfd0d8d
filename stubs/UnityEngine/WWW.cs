// Stand-in for UnityEngine.WWW: fetches a URL (http(s) or file://) when made; yielding it waits for nothing more.
// A URL it cannot fetch (e.g. "jar:file://" inside an Android package) leaves bytes empty and sets error.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : YieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		public WWW(string url)
		{
			this.url = url;
			bytes = new byte[0];
			try
			{
				if (url.StartsWith("http://") || url.StartsWith("https://"))
					bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
				else if (url.StartsWith("file://"))
					bytes = File.ReadAllBytes(new Uri(url).LocalPath);
				else
					error = "Unsupported URL: " + url;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public string url { get; private set; }

		public byte[] bytes { get; private set; }

		public string error { get; private set; }

		public void Dispose()
		{
		}

		// The fetched bytes as UTF-8 text.
		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}
	}
}
