/*
 * Turns a tile grid's dimensions into world-space placement. It produces an anchor position per
 * cell, GameObjects only where a predicate holds, sprites one world unit wide, and a main camera
 * sized and centred on the board. The static sorting-order constants stack board visuals from
 * background colour up to menus and the scene-load mask. The three static setters move a tile and
 * its first child between the static, dynamic and to-be-killed pairs of orders. Instance methods
 * rely on the grid size given to the constructor.
 */
using UnityEngine;
using System;

public class LayoutManager
{
	/// <summary>
	/// Tiles are scaled to 1.032 world units while anchors are one unit apart, so neighbouring
	/// tiles overlap slightly.
	/// </summary>
	private static readonly float tileSize = 1.032f;

	/// <summary>
	/// Higher sorting orders draw on top; each tile body order is directly followed by the order
	/// for its character child.
	/// </summary>
	public static readonly int backgroundColorLayer = -1;
	public static readonly int backgroundTileLayer = 0;

	public static readonly int toBeKilledTileLayer = 1;
	public static readonly int toBeKilledTileTextLayer = 2;

	public static readonly int staticTileLayer = 3;
	public static readonly int staticTileTextLayer = 4;

	public static readonly int dynamicTileLayer = 5;
	public static readonly int dynamicTileTextLayer = 6;

	public static readonly int gameUILayer = 7;

	public static readonly int menuLayer = 8;

	public static readonly int sceneLoadMaskLayer = 1000;

	private int gridHeight;
	private int gridWidth;
	
	public LayoutManager(int gridHeight, int gridWidth)
	{
		this.gridHeight = gridHeight;
		this.gridWidth = gridWidth;
	}

	public Vector3[,] createAnchorGrid()
	{
		Vector3[,] anchorGrid = new Vector3[gridHeight, gridWidth];

		for (int r = 0; r < gridHeight; ++r)
		{
			for (int c = 0; c < gridWidth; ++c)
			{
				// Row 0 is the top: in a 3-row grid, row 0 sits at y = 3 and row 2 at y = 1, while
				// column c sits at x = c.
				anchorGrid[r, c] = new Vector3(c, gridHeight - r, 0);
			}
		}

		return anchorGrid;
	}

	public GameObject[,] createGameObjectGrid(Tile[,] grid, Predicate<Tile> condition, Vector3[,] anchorGrid, string name)
	{
		GameObject[,] gameObjectGrid = new GameObject[gridHeight, gridWidth];
		for (int r = 0; r < gridHeight; ++r)
		{
			for (int c = 0; c < gridWidth; ++c)
			{
				// Cells failing the predicate stay null, so callers must null-check the returned
				// grid.
				if (condition(grid[r, c]))
				{
					GameObject gameObject = new GameObject();
					gameObject.name = name;
					gameObject.transform.position = anchorGrid[r, c];
					gameObject.transform.localScale = new Vector3(tileSize, tileSize, 1);

					gameObjectGrid[r, c] = gameObject;
				}
				else
				{
					gameObjectGrid[r, c] = null;
				}
			}
		}

		return gameObjectGrid;
	}

	public Sprite createSpriteWithTexture2D(Texture2D texture)
	{
		// Using the texture width as pixels per unit makes each sprite exactly one world unit wide
		// before any transform scale.
		float pixelsPerUnit = texture.width;
		Vector2 pivot = new Vector2(0.5f, 0.5f);

		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), pivot, pixelsPerUnit);
	}
	
	public Vector3 getTileTextScale()
	{
		return new Vector3(0.7f, 0.7f, 1);
	}

	public void setCamera(Camera camera)
	{
		// The larger grid side, at least 5, sets the view so the visible width is 1.2 times that
		// size. Example: a 1080x1920 screen and a 6x4 grid give 1920*6*1.2/2160 = 6.4, a view 12.8
		// units high and 7.2 wide.
		float gridMaxSize = gridHeight > gridWidth ? gridHeight : gridWidth;
		gridMaxSize = gridMaxSize > 5f ? gridMaxSize : 5f;

		float screenWidth = Screen.width;
		float screenHeight = Screen.height;

		float orthographicSize = screenHeight * gridMaxSize * 1.2f / (screenWidth * 2);

		Camera.main.orthographicSize = orthographicSize;

		// Centres on the anchors: width 4 spans x = 0..3, centre 1.5; height 3 spans y = 1..3,
		// centre 2. z = -1 keeps the camera in front of sprites at z = 0.
		float cameraPosX = gridWidth / 2.0f - 0.5f;
		float cameraPosY = gridHeight / 2.0f + 0.5f;

		Camera.main.transform.position = new Vector3(cameraPosX, cameraPosY, -1);
	}

	/// <summary>
	/// Requires a SpriteRenderer on the object and on its first child, the layout that
	/// VisualManager.addTileTexture builds.
	/// </summary>
	public static void setObjectToDynamicLayer(GameObject gameObject)
	{
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		spriteRenderer.sortingOrder = dynamicTileLayer;

		GameObject subObject = gameObject.transform.GetChild(0).gameObject;
		SpriteRenderer subObjectSpriteRender = subObject.GetComponent<SpriteRenderer>();
		subObjectSpriteRender.sortingOrder = dynamicTileTextLayer;
	}

	public static void setObjectToStaticLayer(GameObject gameObject)
	{
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		spriteRenderer.sortingOrder = staticTileLayer;

		GameObject subObject = gameObject.transform.GetChild(0).gameObject;
		SpriteRenderer subObjectSpriteRender = subObject.GetComponent<SpriteRenderer>();
		subObjectSpriteRender.sortingOrder = staticTileTextLayer;
	}

	public static void setObjectToToBeKilledLayer(GameObject gameObject)
	{
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		spriteRenderer.sortingOrder = toBeKilledTileLayer;

		GameObject subObject = gameObject.transform.GetChild(0).gameObject;
		SpriteRenderer subObjectSpriteRender = subObject.GetComponent<SpriteRenderer>();
		subObjectSpriteRender.sortingOrder = toBeKilledTileTextLayer;
	}
}
