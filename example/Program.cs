// Starts the game as the phone would and reads the player's commands from standard input.
using System;

public static class Program {
	public static void Main(string[] args) {
		Host.Boot(Environment.GetEnvironmentVariable("SPOING_PREFS") ?? "spoing.prefs");
		Console.Write(Host.Screen());
		string line;
		while ((line = Console.ReadLine()) != null) {
			bool running = Host.Execute(line);
			Console.WriteLine("> " + line);
			Console.Write(Host.Screen());
			if (!running) return;
		}
		Host.Execute("quit");
		Console.Write(Host.Screen());
	}
}
