/*
 * The example: plays the host's part for the game. It registers the scenes "Loading", "MainMenu" and
 * "GameScene" (built in code), installs the host page stand-in, starts with "Loading", runs frames
 * until the menu is up, then takes typed commands from standard input, one a line, until EOF or
 * quit (`help` lists them). PlayerPrefs are kept in a file (--prefs FILE, default
 * example-prefs.txt in the current folder), so a second run goes on from the first.
 */
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] pArgs)
	{
		string tPrefs = "example-prefs.txt";
		for (int i = 0; i < pArgs.Length; i++)
		{
			if (pArgs[i] == "--prefs" && i + 1 < pArgs.Length)
			{
				tPrefs = pArgs[++i];
			}
			else
			{
				Console.Error.WriteLine("usage: Example [--prefs FILE]");
				return 2;
			}
		}
		PlayerPrefs.FilePath = Path.GetFullPath(tPrefs);
		Commands tCommands = Start();
		Console.WriteLine("> show");
		Console.WriteLine(tCommands.Run("show"));
		Console.WriteLine("Type commands, one a line (help lists them).");

		string tLine;
		while (!Engine.HasQuit && (tLine = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + tLine.Trim());
			string tOut = tCommands.Run(tLine);
			if (tOut.Length > 0)
			{
				Console.WriteLine(tOut);
			}
		}
		if (!Engine.HasQuit)
		{
			Engine.Quit();
		}
		return 0;
	}

	// Registers the scenes, installs the host page, loads "Loading" and runs frames until "MainMenu"
	// is loaded (at most 10 s of game time) and its first screen is up. Tests may start the game the
	// same way.
	public static Commands Start()
	{
		Commands.RegisterScenes();
		HostPage.Install();
		Engine.LoadFirstScene("Loading");
		for (int i = 0; i < 500 && Engine.LoadedSceneName != "MainMenu"; i++)
		{
			Engine.RunFrames(1);
		}
		Engine.RunFrames(25);
		return new Commands();
	}
}
