using System;
using UnityEngine;

/// <summary>
/// The console player: starts the game in the StartUp scene, then reads one command a line.
/// PlayerPrefs are read from PlayerPrefs.txt in the working folder and saved there on quit.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		PlayerPrefs.load("PlayerPrefs.txt");
		Player player = new Player();
		Console.Write(player.start());
		Console.WriteLine("commands: w a s d, swipe left|right|up|down, undo, yes, no, restart, levels, dict, menu, close, music, bgm, level N, back, wait, quit");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.Write(player.command(line).TrimEnd('\n') + "\n");
			if (line.Trim() == "quit")
			{
				return;
			}
		}
		PlayerPrefs.Save();
	}
}
