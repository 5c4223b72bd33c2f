// The host's entry point: boots the game, loads the first scene and reads typed commands from
// standard input, one a line, until quit, the game's own Quit, or the end of input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		GameHost.Boot(args.Length > 0 ? args[0] : "save");
		GameHost.Start();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			GameHost.Execute(line);
			if (line.Trim() == "quit")
				break;
		}
	}
}
