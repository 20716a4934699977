using System;
using UnityEngine;

/// <summary>
/// Plays scene 1 as the engine would: the dog sniffs out the thief, chases and catches it, and
/// frames run until the level-complete panel shows.
/// </summary>
public static class Program {
	public static int Main()
	{
		Level level = new Level(1);
		Engine.Run(1);
		level.SniffThief();
		level.Catch();
		for(int frame = 0; frame < 600 && !level.levelCompletePanel.activeSelf; frame++)
		{
			Engine.Run(1);
		}
		bool completed = level.levelCompletePanel.activeSelf;
		Console.WriteLine("Outcome: thief caught " + level.runner.caught + ", level-complete panel shown " + completed
			+ ", LevelsUnlocked " + PlayerPrefs.GetInt("LevelsUnlocked"));
		return completed ? 0 : 1;
	}
}
