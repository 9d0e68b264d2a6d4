// Plays the Unity player's part: starts the game, feeds it touches, drags, keys and focus, and reports what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	// Seconds of frames run after each command so that its result shows (the menu takes 0.55 s between taps).
	public static float settle = 1f;
	static object[] launch;
	static string save;

	// True once the game has asked to quit.
	public static bool Done { get { return Player.quitRequested; } }

	// Starts the game as a fresh launch of the app, its progress kept in saveFolder.
	public static void Start(string saveFolder)
	{
		// A new launch: nothing from the last one stays but the saved files.
		FieldInfo[] shared = typeof(Globedata).GetFields(BindingFlags.Public | BindingFlags.Static);
		if (launch == null) {
			launch = shared.Select(f => f.GetValue(null)).ToArray();
		} else {
			Player.Reset();
			for (int i = 0; i < shared.Length; i++) {
				shared[i].SetValue(null, launch[i]);
			}
		}
		save = saveFolder;
		Directory.CreateDirectory(saveFolder);
		Player.resourcesFolder = FindResources();
		Player.prefsFile = Path.Combine(saveFolder, "prefs.txt");
		// The gun asset server: a bundle for each gun.
		Player.assetServerFolder = Path.Combine(saveFolder, "server");
		Directory.CreateDirectory(Player.assetServerFolder);
		foreach (int gun in Globedata.gunInNum) {
			string bundle = Path.Combine(Player.assetServerFolder, "gun" + gun + ".unity3d");
			if (!File.Exists(bundle)) {
				File.WriteAllText(bundle, "");
			}
		}
		if (DontDestroyObject<CachingLoadExample>.instance == null) {
			GameObject holder = new GameObject("Globa");
			UnityEngine.Object.DontDestroyOnLoad(holder);
			holder.AddComponent<CachingLoadExample>();
		}
		Scenes.Register();
		Application.LoadLevel("loading");
		Player.Run(settle * 2);
	}

	static string FindResources()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory }) {
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent) {
				string path = Path.Combine(d.FullName, "src", "Resources");
				if (File.Exists(Path.Combine(path, "gunInfo.txt"))) {
					return path;
				}
			}
		}
		throw new DirectoryNotFoundException("src/Resources not found above " + Directory.GetCurrentDirectory());
	}

	// A tap: pressed for a frame, released, clicked. False when nothing of that name takes touches.
	public static bool Click(string name) { return Touch(name, null); }
	public static bool Press(string name) { return Touch(name, true); }
	public static bool Release(string name) { return Touch(name, false); }

	static bool Touch(string name, object pressed)
	{
		GameObject go = Find(name);
		Collider collider = go == null ? null : go.GetComponent<Collider>();
		bool ok = go != null && go.activeInHierarchy && (collider == null || collider.enabled);
		if (!ok) {
			Player.log(go == null || !go.activeInHierarchy ? "(nothing named " + name + " on screen)" : "(" + name + " does not take touches)");
		} else if (pressed == null) {
			go.SendMessage("OnPress", true);
			Player.Step();
			go.SendMessage("OnPress", false);
			go.SendMessage("OnClick");
		} else {
			go.SendMessage("OnPress", pressed);
		}
		Player.Run(settle);
		return ok;
	}

	// A drag across the screen for one frame, in pixels.
	public static void Drag(float dx, float dy)
	{
		Input.SetAxis("Mouse X", dx);
		Input.SetAxis("Mouse Y", dy);
		Player.Step();
		Player.Run(settle);
	}

	// A key held for two frames.
	public static void Key(string name)
	{
		KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		Input.SetKey(key, true);
		Player.Step();
		Player.Step();
		Input.SetKey(key, false);
		Player.Run(settle);
	}

	// The app leaves or comes back to the front.
	public static void Focus(bool on)
	{
		foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
			go.SendMessage("OnApplicationFocus", on);
		}
		Player.Run(settle);
	}

	public static void Wait(float seconds) { Player.Run(seconds); }

	public static void Quit()
	{
		Application.Quit();
		Player.Step();
	}

	// The level editor's export: opens level N's design scene, where Map writes the level file again
	// (into <save folder>/export/Resources/level), then goes back to the menu. Returns the file written.
	public static string Export(int level)
	{
		string resources = Player.resourcesFolder;
		Scenes.design = File.ReadAllText(Path.Combine(resources, "level", "level" + level + ".txt"));
		Scenes.designLevel = level;
		Player.resourcesFolder = Path.Combine(save, "export", "Resources");
		Directory.CreateDirectory(Path.Combine(Player.resourcesFolder, "level"));
		Application.LoadLevel("main" + Scenes.design[Scenes.design.Length - 1]);
		Player.Run(0.1f);
		string written = Path.Combine(Player.resourcesFolder, "level", "level" + level + ".txt");
		Player.resourcesFolder = resources;
		Scenes.design = null;
		Globedata.nextScene = 1;
		Application.LoadLevel("loading");
		Player.Run(settle * 2);
		return written;
	}

	// Every object, active or not, in hierarchy order.
	static IEnumerable<GameObject> All()
	{
		List<GameObject> roots = new List<GameObject>();
		foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
			GameObject root = go.transform.root.gameObject;
			if (!roots.Contains(root)) {
				roots.Add(root);
			}
		}
		Stack<Transform> todo = new Stack<Transform>(roots.Select(r => r.transform).Reverse());
		while (todo.Count > 0) {
			Transform t = todo.Pop();
			yield return t.gameObject;
			for (int i = t.childCount - 1; i >= 0; i--) {
				if (t.GetChild(i) != null) {
					todo.Push(t.GetChild(i));
				}
			}
		}
	}

	// The object of that name, or "parent/child" for one with that ancestor (the nearest first); an active
	// one that takes touches first, then any active one, then an inactive one.
	public static GameObject Find(string name)
	{
		string[] path = name.Split('/');
		List<GameObject> found = All().Where(go => go.name == path[path.Length - 1] && Under(go.transform.parent, path) >= 0)
			.OrderBy(go => Under(go.transform.parent, path)).ToList();
		return found.FirstOrDefault(go => go.activeInHierarchy && go.GetComponent<UIEventListener>() != null)
			?? found.FirstOrDefault(go => go.activeInHierarchy) ?? found.FirstOrDefault();
	}

	// How far up the path's parents are found, or -1.
	static int Under(Transform t, string[] path)
	{
		int i = path.Length - 2, steps = 0;
		for (; i >= 0 && t != null; t = t.parent, steps++) {
			if (t.name == path[i]) {
				i--;
			}
		}
		return i < 0 ? steps : -1;
	}

	// What the player sees: the texts of the shown labels and the names of the shown sprites, in hierarchy order.
	public static List<string> Screen()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in All()) {
			if (!Shown(go)) {
				continue;
			}
			int depth = 0;
			for (Transform t = go.transform.parent; t != null; t = t.parent) {
				depth += t.GetComponent<UIWidget>() is UILabel || t.GetComponent<UIWidget>() is UISprite ? 1 : 0;
			}
			string pad = new string(' ', 2 * depth);
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			if (label != null && !string.IsNullOrEmpty(label.text)) {
				lines.Add(pad + go.name + ": \"" + label.text.Replace("\n", "\\n") + "\"");
			} else if (sprite != null) {
				lines.Add(pad + go.name + (string.IsNullOrEmpty(sprite.spriteName) ? "" : " [" + sprite.spriteName + "]"));
			}
		}
		return lines;
	}

	// Active, not shrunk to nothing and not faded out, nor any of its parents.
	static bool Shown(GameObject go)
	{
		if (!go.activeInHierarchy) {
			return false;
		}
		for (Transform t = go.transform; t != null; t = t.parent) {
			UIRect rect = t.GetComponent<UIRect>();
			if (t.localScale.x == 0 || t.localScale.y == 0 || (rect != null && rect.alpha < 0.01f)) {
				return false;
			}
		}
		return true;
	}

	// An object's state: where it is, whether it is active, its parts and their settings, its children.
	public static List<string> Show(string name)
	{
		GameObject go = Find(name);
		List<string> lines = new List<string>();
		if (go == null) {
			lines.Add("(nothing named " + name + ")");
			return lines;
		}
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) {
			path = t.name + "/" + path;
		}
		Transform tr = go.transform;
		lines.Add(path + (go.activeInHierarchy ? " (active)" : go.activeSelf ? " (inactive parent)" : " (inactive)"));
		lines.Add("  position " + tr.position + " local " + tr.localPosition + " angles " + tr.eulerAngles + " scale " + tr.localScale);
		foreach (Component c in go.GetComponents<Component>()) {
			if (c is Transform) {
				continue;
			}
			List<string> values = new List<string>();
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)) {
				FieldInfo f = m as FieldInfo;
				PropertyInfo p = m as PropertyInfo;
				Type type = f != null ? f.FieldType : p != null && p.CanRead && p.GetIndexParameters().Length == 0 ? p.PropertyType : null;
				bool plain = type != null && (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Vector3));
				bool own = m.DeclaringType == c.GetType() || m.Name == "enabled" || m.Name == "text" || m.Name == "spriteName";
				if (plain && own) {
					object v = f != null ? f.GetValue(c) : p.GetValue(c, null);
					values.Add(m.Name + "=" + v);
				}
			}
			lines.Add("  " + c.GetType().Name + " " + string.Join(" ", values));
		}
		for (int i = 0; i < tr.childCount; i++) {
			Transform child = tr.GetChild(i);
			lines.Add("  child " + child.name + (child.gameObject.activeSelf ? "" : " (inactive)"));
		}
		return lines;
	}
}
