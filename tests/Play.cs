using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh in the player, as a new install would be, on the level given.
/// </summary>
public static class Play
{
	public static Player start(int levelNo = 1)
	{
		Player player = fresh(levelNo);
		player.start();
		return player;
	}

	/// <summary>
	/// The player in its first frame, before StartUp has run.
	/// </summary>
	public static Player fresh(int levelNo = 1)
	{
		Runtime.reset();
		PlayerPrefs.DeleteAll();
		HistoryManager.clearHistory();
		HistoryManager.clearSavedProgress();
		GuildManager.DictionaryList.Clear();
		AudioSource.played.Clear();
		Initiate.DoneFading();
		if (levelNo > 1)
		{
			ProgressManager.setCurrentLevelNo(levelNo);
		}
		return new Player();
	}

	/// <summary>
	/// The board tile object at row r, column c of a board with the given number of rows.
	/// </summary>
	public static GameObject tile(int rows, int r, int c)
	{
		return Runtime.liveObjects().First(o => o.name == "Foreground Tile" && o.transform.position == new Vector3(c, rows - r, 0));
	}

	/// <summary>
	/// Presses the keys in turn (U, D, L, R for w, s, a, d) and returns the last screen.
	/// </summary>
	public static string moves(Player player, string keys)
	{
		string screen = null;
		foreach (char key in keys)
		{
			screen = player.command(key switch { 'U' => "w", 'D' => "s", 'L' => "a", _ => "d" });
		}
		return screen;
	}
}
