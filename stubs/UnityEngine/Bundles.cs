// Stand-in for UnityEngine's asset download: WWW.LoadFromCacheOrDownload from a local folder, Caching, AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Caching {
		static HashSet<string> cached = new HashSet<string>();

		public static bool IsVersionCached(string url, int version) { return cached.Contains(url + "#" + version); }

		internal static void Add(string url, int version) { cached.Add(url + "#" + version); }
		internal static void Clear() { cached.Clear(); }
	}

	// A bundle of placeholder art: its main asset is the prefab the host registered under the bundle's
	// name (e.g. "gun5" for gun5.unity3d), else a blank object of that name.
	public class AssetBundle : Object {
		Object main;

		internal AssetBundle(string name) { this.name = name; }

		public Object mainAsset {
			get {
				if (main == null) {
					GameObject prefab;
					if (!Player.prefabs.TryGetValue(name, out prefab)) {
						prefab = new GameObject(name);
						Player.MakeAsset(prefab);
					}
					main = prefab;
				}
				return main;
			}
		}

		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	// The "server" is Player.assetServerFolder, holding the bundle files by the url's last name.
	public class WWW : IDisposable {
		public readonly string url;
		string failure;
		AssetBundle bundle;

		WWW(string url) { this.url = url; }

		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get { return failure; } }
		public AssetBundle assetBundle { get { return bundle; } }

		// Served from the cache when this version was fetched before, else from the server folder.
		public static WWW LoadFromCacheOrDownload(string url, int version) {
			WWW www = new WWW(url);
			string file = url.Substring(url.LastIndexOf('/') + 1);
			bool found = Caching.IsVersionCached(url, version)
				|| (Player.assetServerFolder != null && File.Exists(Path.Combine(Player.assetServerFolder, file)));
			if (found) {
				Caching.Add(url, version);
				www.bundle = new AssetBundle(Path.GetFileNameWithoutExtension(file));
			} else {
				www.failure = "404 Not Found: " + url;
			}
			return www;
		}

		public void Dispose() {}
	}
}
