// Stand-in for the Unity engine: WWW (file:// reads of downloaded bundles, finished on the main
// thread in a later frame), AssetBundle (blank bundles whose assets are placeholders) and Caching.
using System;
using System.IO;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		public bool isDone;
		public float progress;
		public float uploadProgress;
		public byte[] bytes;
		public string error;
		public AssetBundle assetBundle;

		// A download whose asset bundle is a blank one when the download succeeded.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW();
			Engine.Track(Task.Run(() => www.Fetch(url)));
			return www;
		}

		void Fetch(string url)
		{
			byte[] data = null;
			string fault = null;
			try
			{
				data = File.ReadAllBytes(new Uri(url).LocalPath);
			}
			catch (Exception e)
			{
				fault = e.Message;
			}
			Engine.Post(() =>
			{
				bytes = data ?? new byte[0];
				error = fault;
				if (fault == null)
				{
					assetBundle = new AssetBundle();
					assetBundle.name = Path.GetFileName(url);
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
