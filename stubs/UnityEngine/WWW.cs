// Stand-in for the Unity engine: WWW, a real HTTP GET (HttpClient, through the http_proxy of the moment) started at construction.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		readonly Task fetch;
		byte[] data;
		string err;

		public WWW(string url) { fetch = Fetch(url); }
		async Task Fetch(string url)
		{
			try
			{
				var uri = new Uri(url);
				if (uri.IsFile) { data = await File.ReadAllBytesAsync(uri.LocalPath).ConfigureAwait(false); return; }
				// the proxy is read at each request (HttpClient's default proxy is read once per process)
				string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
				using var http = new HttpClient(new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) });
				using HttpResponseMessage r = await http.GetAsync(uri).ConfigureAwait(false);
				data = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { err = e.Message; }
		}

		public bool isDone => fetch.IsCompleted;
		// null while loading and on success
		public string error => isDone ? err : null;
		public byte[] bytes => isDone && data != null ? data : new byte[0];
		public string text => TextAsset.Decode(bytes);
		// Sized from the PNG header (pixels blank); 8x8 when the bytes are no PNG
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G' && b[12] == 'I' && b[13] == 'H' && b[14] == 'D' && b[15] == 'R';
				return png ? new Texture2D(BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(20))) : new Texture2D(8, 8);
			}
		}
	}
}
