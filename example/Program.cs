using System;
using UnityEngine;

/// <summary>
/// Starts the demo edition at the menu and reads one command a line until the input ends.
/// PlayerPrefs live in prefs.txt in the working folder; an optional argument seeds Random.
/// </summary>
public static class Program {

	public static void Main (string[] args) {
		Scenes.Register(GameType.GameVersion.demo);
		Host.PrefsFile("prefs.txt");
		Host.Seed(args.Length > 0 ? int.Parse(args[0]) : System.Environment.TickCount);
		Host.LoadScene(0);
		Host.Step(Commands.Frame);
		Commands commands = new Commands(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null) {
			commands.Run(line);
		}
	}
}
