// Shared start for the tests: each test launches the game through the host on an empty save of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Launch
{
	static string save;
	public static List<string> errors = new List<string>();

	// A first launch of the app on an empty save.
	public static void Fresh()
	{
		save = Path.Combine(Path.GetTempPath(), "sniper-tests", Guid.NewGuid().ToString("N"));
		Restart();
	}

	// The app closed and opened again: only the save stays.
	public static void Restart()
	{
		PlayerPrefs.Save();
		errors.Clear();
		Player.log = line => { if (line.StartsWith("Exception: ")) errors.Add(line); };
		AndroidActivity.clock = default(DateTime);
		AndroidActivity.calls.Clear();
		Host.Start(save);
	}

	// A fresh launch whose save already holds these values (int, float or string), e.g. ("levelNum", 11).
	public static void With(params (string key, object value)[] saved)
	{
		Fresh();
		foreach (var kv in saved) {
			if (kv.value is float) {
				PlayerPrefs.SetFloat(kv.key, (float)kv.value);
			} else if (kv.value is string) {
				PlayerPrefs.SetString(kv.key, (string)kv.value);
			} else {
				PlayerPrefs.SetInt(kv.key, (int)kv.value);
			}
		}
		Restart();
	}

	// Task N played from the menu: first screen, main, tasks, Play, the gun shop's Play.
	public static void Play(int level, params (string key, object value)[] saved)
	{
		With(saved.Append(("levelNum", (object)level)).ToArray());
		ToMain();
		Assert.True(Host.Click("buttonTaskMode"));
		Assert.True(Host.Click("buttonTaskPlay"));
		Assert.True(Host.Click("ButtonPlay"));
		Assert.Equal(level, Globedata.levelNum);
	}

	// Whether the object of that name is there and active.
	public static bool Active(string name)
	{
		GameObject go = Host.Find(name);
		return go != null && go.activeInHierarchy;
	}

	public static int Saved(string key)
	{
		return PlayerPrefs.GetInt(key, 0);
	}

	// The menu's first screen passed: the main screen shows.
	public static void ToMain()
	{
		Assert.True(Host.Click("dialogFirst/ButtonPlay"));
	}

	// Whether a line of the screen holds this text.
	public static bool Shows(string text)
	{
		return Host.Screen().Any(line => line.Contains(text));
	}

	// The text of the shown label of that name.
	public static string Label(string name)
	{
		return Host.Find(name).GetComponent<UILabel>().text;
	}

	// No script threw since the launch.
	public static void NoErrors()
	{
		Assert.Empty(errors);
	}
}
