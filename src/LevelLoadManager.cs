/*
 * Reads a level text resource by number and parses it into a Tile grid. The first line gives rows
 * and columns separated by a space. Each of the next rows lines holds space-separated tokens; a
 * token's first letter selects the tile kind and its second letter, where needed, is the tile's
 * character. Tokens and lines beyond the declared size are ignored.
 */
using System;
using UnityEngine;

public class LevelLoadManager
{
	public LevelLoadManager()
	{}

	public static Tile[,] loadLevel(int levelNo)
	{
		String path = String.Format("Levels/lv{0}", levelNo);
		TextAsset levelFile = ResourceManager.Load<TextAsset>(path);

		String levelStr = levelFile.text;
		return parseLevel(levelStr);
	}

	private static Tile[,] parseLevel(String levelStr)
	{
		String[] levelLines = levelStr.Split('\n');
		String[] firstLineParts = levelLines[0].Split(' ');
		int levelRows = Int32.Parse(firstLineParts[0]);
		int levelCols = Int32.Parse(firstLineParts[1]);

		Tile[,] grid = new Tile[levelRows, levelCols];

		for (int r = 1; r <= levelRows; ++r)
		{
			int row = r - 1;
			String line = levelLines[r];

			String[] parts = line.Split(' ');

			for (int col = 0; col < levelCols; ++col)
			{
				String tileStr = parts[col];
				grid[row, col] = parseTile(tileStr, row, col);
			}
		}
		

		return grid;
	}

	/// <summary>
	/// An unrecognized leading letter leaves null in the grid; only the first two characters of a
	/// token are read, so anything after them is ignored.
	/// </summary>
	private static Tile parseTile(String tileStr, int row, int col)
	{
		Tile retTile = null;

		switch (tileStr[0])
		{
			case 'n':
				retTile = Tile.createNoneTile(row, col);
				break;
			case 'w':
				retTile = Tile.createEmptyTile(row, col);
				break;
			case 'c':
			{
				char ch = tileStr[1];
				retTile = Tile.createCharacterTile(ch, row, col);
				break;
			}
			case 'e':
			{
				char ch = tileStr[1];
				retTile = Tile.createExpectingTile(ch, row, col);
				break;
			}
			case 'r':
			{
				char ch = tileStr[1];
				retTile = Tile.createExpectingRemoveTile(ch, row, col);
				break;
			}
			default:
				break;
		}

		return retTile;
	}
}
