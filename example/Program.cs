using System;
using UnityEngine;

/// <summary>
/// The start: loads the first scene (title unless named) and reads one command a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		bool quit = false;
		Application.quitting += () => quit = true;
		Host.Boot(args.Length > 0 ? args[0] : "title");
		string line;
		while (!quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			if (Console.IsInputRedirected) {
				Console.WriteLine("> " + line);
			}
			try {
				Host.Run(line);
			} catch (Exception e) {
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
		}
	}
}
