// The start: registers the scenes, loads MainMenu, then runs one command a line from standard input.
using System;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.Run("load MainMenu");
		for (string line; (line = Console.ReadLine()) != null;) {
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			if (!Host.Run(line)) break;
		}
	}
}
