// Stand-in for the Unity engine: WWW (real HTTP(S) GET/POST and file:// reads, finished on the main
// thread in a later frame), AssetBundle (blank bundles whose assets are placeholders) and Caching.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static HttpClient _http = new HttpClient();

		string _url;
		bool _bundle;

		public bool isDone;
		public float progress;
		public float uploadProgress;
		public byte[] bytes;
		public string error;
		public AssetBundle assetBundle;

		public WWW(string url) : this(url, null, null, false)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, false)
		{
		}

		WWW(string url, byte[] postData, Dictionary<string, string> headers, bool bundle)
		{
			_url = url;
			_bundle = bundle;
			Engine.Track(Task.Run(() => Fetch(postData, headers)));
		}

		// A download whose asset bundle is a blank one when the download succeeded.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, null, null, true);
		}

		public string url
		{
			get { return _url; }
		}

		public string text
		{
			get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); }
		}

		async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			byte[] data = null;
			string fault = null;
			try
			{
				if (_url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					data = File.ReadAllBytes(new Uri(_url).LocalPath);
				}
				else
				{
					HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, _url);
					if (postData != null)
					{
						request.Content = new ByteArrayContent(postData);
						request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					if (headers != null)
					{
						foreach (KeyValuePair<string, string> h in headers)
						{
							if (request.Content != null && h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
							{
								request.Content.Headers.Remove("Content-Type");
								request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
							else
							{
								request.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
						}
					}
					using (HttpResponseMessage response = await _http.SendAsync(request))
					{
						data = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode)
						{
							fault = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				}
			}
			catch (Exception e)
			{
				fault = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			Engine.Post(() =>
			{
				bytes = data ?? new byte[0];
				error = fault;
				if (_bundle && fault == null)
				{
					assetBundle = new AssetBundle();
					assetBundle.name = Path.GetFileName(_url);
				}
				progress = 1f;
				uploadProgress = 1f;
				isDone = true;
			});
		}

		public void Dispose()
		{
		}
	}

	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}
			AssetBundle bundle = new AssetBundle();
			bundle.name = Path.GetFileName(path);
			return bundle;
		}

		public Object LoadAsset(string name, Type type)
		{
			return Resources.Placeholder(name, type);
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}

	public static class Caching
	{
		public static bool ready
		{
			get { return true; }
		}
	}
}
