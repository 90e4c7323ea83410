/*
 * Picks the cached textures used to draw a tile: a body texture by tile type, and a character
 * texture. The character texture is solid for Character tiles and hollow for the expecting,
 * fulfilled and disappearing kinds. None and Empty tiles get null from both, while the background
 * and background-colour textures are fixed.
 */
using UnityEngine;

public class TileTextureManager 
{
	public TileTextureManager() {}

	public static Texture2D getTileTexture(Tile tile)
	{
		Texture2D texture = null;

		switch (tile.getType())
		{
			case TileType.Character:
				texture = ResourceManager.Load<Texture2D>("Textures/Tiles/Character");
				break;
			case TileType.Expecting:
				texture = ResourceManager.Load<Texture2D>("Textures/Tiles/Expecting");
				break;
			case TileType.Fulfilled:
				texture = ResourceManager.Load<Texture2D>("Textures/Tiles/Fulfilled");
				break;
			case TileType.ExpectingRemove:
				texture = ResourceManager.Load<Texture2D>("Textures/Tiles/ExpectingRemove");
				break;
			// Disappearing tiles reuse the expecting-remove body texture.
			case TileType.Disappearing:
				texture = ResourceManager.Load<Texture2D>("Textures/Tiles/ExpectingRemove");
				break;
			default:
				break;
		}

		return texture;
	}

	public static Texture2D getTileTextTexture(Tile tile)
	{
		if (tile.isType(TileType.Character))
		{
			return ResourceManager.Load<Texture2D>(string.Format("Textures/Characters/Solid/{0}", tile.getChar()));
		}
		else if (tile.isType(TileType.Expecting) || tile.isType(TileType.Fulfilled) || tile.isType(TileType.ExpectingRemove) || tile.isType(TileType.Disappearing))
		{
			return ResourceManager.Load<Texture2D>(string.Format("Textures/Characters/Hollow/{0}", tile.getChar()));
		}

		return null;
	}

	public static Texture2D getBackgroundTileTexture()
	{
		return ResourceManager.Load<Texture2D>("Textures/Tiles/Empty");
	}

	public static Texture2D getBackgroundColorTileTexture()
	{
		return ResourceManager.Load<Texture2D>("Textures/Tiles/Color");
	}
}
