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

	// A fresh launch whose save already holds these values, e.g. ("levelNum", 11).
	public static void With(params (string key, int value)[] saved)
	{
		Fresh();
		foreach (var kv in saved) {
			PlayerPrefs.SetInt(kv.key, kv.value);
		}
		Restart();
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
