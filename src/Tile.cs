/*
 * Models one board cell: a fixed row and column plus a mutable type and character. Factory methods
 * build the types a level file can contain, while Fulfilled and Disappearing have no factory and
 * are set through setFulfilled and setDisappearing. Moving content swaps type and character
 * between cells instead of moving Tile objects, so a tile's position never changes.
 */
using UnityEngine;

public enum TileType
{
	None,
	Empty,
	Character,
	Expecting,
	ExpectingRemove,
	Fulfilled,
	Disappearing
}

public class Tile 
{
	public readonly int row;
	public readonly int col;

	private TileType type;
	private char ch;

	/// <summary>
	/// Tiles built without a character keep the default '\0'.
	/// </summary>
	public Tile(TileType type, int row, int col)
	{
		this.type = type;
		this.row = row;
		this.col = col;
	}

	public Tile(TileType type, char ch, int row, int col)
	{
		this.type = type;
		this.ch = ch;
		this.row = row;
		this.col = col;
	}

	public Tile(Tile t)
	{
		this.row = t.row;
		this.col = t.col;
		this.type = t.type;
		this.ch = t.ch;
	}

	public char getChar()
	{
 		return ch;
	}

	public TileType getType()
	{
		return type;
	}

	public static Tile createNoneTile(int row, int col)
	{
		return new Tile(TileType.None, row, col);
	}

	public static Tile createEmptyTile(int row, int col)
	{
		return new Tile(TileType.Empty, row, col);
	}

	public static Tile createCharacterTile(char ch, int row, int col)
	{
		return new Tile(TileType.Character, ch, row, col);
	}

	public static Tile createExpectingTile(char ch, int row, int col)
	{
		return new Tile(TileType.Expecting, ch, row, col);
	}

	public static Tile createExpectingRemoveTile(char ch, int row, int col)
	{
		return new Tile(TileType.ExpectingRemove, ch, row, col);
	}

	/*
	 * mutable interface
	 */
	public bool isType(TileType type)
	{
		return this.type == type;
	}

	/// <summary>
	/// Position fields stay put; only type and character trade places between the two tiles.
	/// </summary>
	public void exchangeContentWith(Tile t)
	{
		TileType type = t.type;
		char ch = t.ch;

		t.type = this.type;
		t.ch = this.ch;

		this.type = type;
		this.ch = ch;
	}

	/// <summary>
	/// The character is left as it was; only the type changes.
	/// </summary>
	public void setEmpty()
	{
		this.type = TileType.Empty;
	}

	public void setFulfilled()
	{
		this.type = TileType.Fulfilled;
	}

	public void setDisappearing()
	{
		this.type = TileType.Disappearing;
	}
}
