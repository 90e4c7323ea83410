/*
 * Draws the current screen as text, starting with the scene name and then adding a section for
 * each of the Board, LevelSelect and Dictionary managers it finds active. The board section
 * rebuilds the grid from the positions of the live tile objects, then lists the state of the
 * menus, guides, scenery and audio. It clears AudioSource.played after listing it, so each render
 * shows only the sounds played since the previous board render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws what the screen shows as text, read from the scene's objects.
/// </summary>
public static class ScreenText
{
	public static string render()
	{
		StringBuilder screen = new StringBuilder("scene: " + Runtime.sceneName + "\n");
		if (UnityEngine.Object.FindObjectOfType<GameManager>() != null)
		{
			renderBoard(screen);
		}
		LevelSelectUIManager levels = UnityEngine.Object.FindObjectOfType<LevelSelectUIManager>();
		if (levels != null)
		{
			foreach (LevelCellController cell in levels.content.GetComponentsInChildren<LevelCellController>())
			{
				// Only active cells are listed, each as open or locked by its lock mask.
				screen.AppendFormat("level {0} {1}: {2}\n", cell.levelNo, text(cell.levelTitle), cell.lockMask.activeSelf ? "locked" : "open");
			}
			screen.AppendLine("back button: " + (levels.backButton.activeSelf ? "shown" : "hidden"));
			screen.AppendLine("cell size: " + levels.content.GetComponent<AutoGridLayout>().cellSize);
		}
		DictionaryUIManager dictionary = UnityEngine.Object.FindObjectOfType<DictionaryUIManager>();
		if (dictionary != null)
		{
			foreach (DictionaryCellController cell in dictionary.content.GetComponentsInChildren<DictionaryCellController>())
			{
				// A cell whose thumbnail is inactive is drawn as "(hidden)" and not described.
				screen.AppendLine(cell.thumbnail.activeSelf ? describe(cell) : "(hidden)");
			}
			screen.AppendLine("cell size: " + dictionary.content.GetComponent<AutoGridLayout>().cellSize);
		}
		return screen.ToString();
	}

	private static string text(GameObject gameObject)
	{
		return gameObject.GetComponent<Text>().text;
	}

	private static string describe(DictionaryCellController cell)
	{
		Sprite thumbnail = cell.thumbnail.GetComponent<Image>().sprite;
		return string.Format("{0} {1}: {2}", thumbnail == null ? "?" : thumbnail.name, text(cell.pronounciation), text(cell.explanation).Replace("\n", " / "));
	}

	private static string shown(GameObject gameObject)
	{
		return gameObject.activeInHierarchy ? "shown" : "hidden";
	}

	/// <summary>
	/// The board is read from the tile objects: cell (r, c) sits at x = c, y = rows - r, and the
	/// camera is centred on the board. A tile's kind comes from its sprite, its character from its
	/// "Character" child's sprite.
	/// </summary>
	private static void renderBoard(StringBuilder screen)
	{
		BoardUIManager ui = UnityEngine.Object.FindObjectOfType<BoardUIManager>();
		screen.AppendLine("level: " + text(ui.levelTitle));
		Vector3 centre = Camera.main.transform.position;
		// The camera sits at x = (cols - 1) / 2 and y = (rows + 1) / 2, so a camera at (2, 3)
		// gives 5 rows and 5 columns.
		int rows = (int)Math.Round(centre.y * 2 - 1);
		int cols = (int)Math.Round(centre.x * 2 + 1);
		string[,] cells = new string[rows, cols];
		foreach (GameObject tile in Runtime.liveObjects())
		{
			// Tile y runs from rows at the top row down to 1; for example, y = 5 with 5 rows gives
			// r = 0.
			int r = rows - (int)Math.Round(tile.transform.position.y);
			int c = (int)Math.Round(tile.transform.position.x);
			// Every live object is checked, not only tiles; objects at height 0 or off the board
			// fall outside the grid and are skipped.
			if (r < 0 || r >= rows || c < 0 || c >= cols)
			{
				continue;
			}
			// A background tile only fills an empty cell, so a foreground tile wins in either
			// order.
			if (tile.name == "Background Tile" && cells[r, c] == null)
			{
				cells[r, c] = "w";
			}
			else if (tile.name == "Foreground Tile")
			{
				string kind = tile.GetComponent<SpriteRenderer>().sprite.name;
				// "Fulfilled" gives f and "ExpectingRemove" gives r; any other kind gives its
				// first letter in lower case. The name of the first child's sprite follows, so
				// kind "Stone" with character "A" draws as "sA".
				string kindLetter = kind == "Fulfilled" ? "f" : kind == "ExpectingRemove" ? "r" : kind.Substring(0, 1).ToLowerInvariant();
				cells[r, c] = kindLetter + tile.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name;
			}
		}
		for (int r = 0; r < rows; r++)
		{
			screen.Append(' ');
			for (int c = 0; c < cols; c++)
			{
				string cell = cells[r, c] ?? "n";
				// Each cell takes a leading space: a one-letter cell is padded to 3, a longer one
				// to 2, so "w" and "sA" both fill four characters. Names longer than two letters
				// are not cut and push the rest of the row along.
				screen.Append(' ').Append(cell.PadRight(cell.Length > 1 ? 2 : 3));
			}
			screen.Append('\n');
		}
		screen.AppendLine("more menu: " + (ui.moreMenuCanvas.GetComponent<Canvas>().enabled ? "shown" : "hidden"));
		screen.AppendLine("undo popup: " + (ui.popCanvas.GetComponent<Canvas>().enabled ? "shown" : "hidden"));
		GuildManager guild = UnityEngine.Object.FindObjectOfType<GuildManager>();
		// Uses activeInHierarchy, so a guide also reads as hidden when a parent of it is inactive.
		screen.AppendLine("move guide: " + shown(guild.MoveGuildObj) + ", combine guide: " + shown(guild.CombineGuildObj));
		// The popup line is printed only while it is active, described like a dictionary cell.
		if (guild.DictionaryObj.activeSelf)
		{
			screen.AppendLine("discovered: " + describe(guild.DictionaryObj.GetComponent<DictionaryCellController>()));
		}
		BackgroundManager background = UnityEngine.Object.FindObjectOfType<BackgroundManager>();
		screen.AppendLine("background: " + string.Join(", ", background.BgList.Where(b => b.activeSelf).Select(b => b.name)));
		screen.AppendLine("towers x: " + string.Join(", ", background.TowerList.Select(t => t.transform.localPosition.x)));
		screen.AppendLine("cloud x: " + Math.Round(UnityEngine.Object.FindObjectOfType<BgMove>().transform.localPosition.x));
		// Only active scenery is listed; pieces with ShipMove also show their local x and y.
		IEnumerable<string> scenery = background.ObjList.Where(o => o.activeSelf).Select(o => o.GetComponent<ShipMove>() == null ? o.name : o.name + " at " + (Vector2)o.transform.localPosition);
		screen.AppendLine("scenery shown: " + string.Join(", ", scenery));
		AudioManager audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
		screen.AppendLine("music: " + (audio.MusicObj.GetComponent<Toggle>().isOn ? "on" : "off") + ", bgm: " + (audio.BGM.GetComponent<AudioSource>().mute ? "muted" : "playing"));
		screen.AppendLine("sounds: " + string.Join(", ", AudioSource.played));
		// Cleared here, so the next board render lists only the sounds played after this one.
		AudioSource.played.Clear();
	}
}
