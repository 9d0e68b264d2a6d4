// The start: runs the game and reads typed commands for the touch screen and keys, one a line.
using System;
using System.Globalization;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		// The save folder is the first argument, else SNIPER_HOME, else .sniper in the user's
		// home; ?? binds tighter than ?:, so an argument always wins.
		string save = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SNIPER_HOME")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sniper");
		Console.WriteLine("commands: click NAME | press NAME | release NAME | drag DX DY | key escape | focus on|off | wait SECONDS | screen | show NAME | export LEVEL | quit   (NAME may be parent/child)");
		Host.Start(save);
		string line;
		// Reading stops once the game quits on its own or input ends; blank lines are skipped
		// without an echo.
		while (!Host.Done && (line = Console.ReadLine()) != null) {
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) {
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			string arg = w.Length > 1 ? w[1] : "";
			// Only format, index, argument and missing-file errors print "bad command" and keep
			// the loop going; "drag 5" fails at w[2] this way, while any other exception, such as
			// an OverflowException from int.Parse, ends the program.
			try {
				switch (w[0]) {
				case "click": Host.Click(arg); break;
				case "press": Host.Press(arg); break;
				case "release": Host.Release(arg); break;
				case "drag": Host.Drag(Number(arg), Number(w[2])); break;
				case "key": Host.Key(arg); break;
				case "focus": Host.Focus(arg == "on"); break;
				case "wait": Host.Wait(Number(arg)); break;
				case "screen": Host.Screen().ForEach(Console.WriteLine); break;
				case "show": Host.Show(arg).ForEach(Console.WriteLine); break;
				case "export": Console.WriteLine("Map wrote " + Host.Export(int.Parse(arg))); break;
				case "quit": Host.Quit(); return;
				default: Console.WriteLine("unknown command: " + w[0]); break;
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is FileNotFoundException) {
				Console.WriteLine("bad command: " + line.Trim());
			}
		}
		// If input ran out first, the game is still running and is quit here, so Host.Quit is
		// called once either way.
		if (Host.Done) {
			Console.WriteLine("(the game quit)");
		} else {
			Host.Quit();
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
