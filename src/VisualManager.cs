/*
 * Keeps the on-screen board in step with a Tile grid. renderGrid must be called first: it sizes
 * the camera, creates three layers of GameObjects at each cell's anchor and attaches animators to
 * the foreground tiles. The start*Animation methods hand work to AnimationManager and immediately
 * rewrite tileGrid, so each slot holds the object that will end up in that cell. update, called
 * once per frame, advances the animations, and restoreGrid replaces every foreground object with
 * fresh ones built from a new grid.
 */
using UnityEngine;
using System;

public class VisualManager 
{
	private Vector3[,] anchorGrid;
	/// <summary>
	/// Foreground tile objects, indexed like the Tile grid; a slot is null where no tile body is
	/// shown.
	/// </summary>
	private GameObject[,] tileGrid;
	private GameObject[,] backgroundGrid;
	private GameObject[,] backgroundColorGrid;
	private AnimationManager animationManager;
	private LayoutManager layoutManager;

	public VisualManager() {}
	
	/*
	 * After the visualManager generated from new line change,
	 * we need to initialize it by calling this method
	 */
	public void renderGrid(Tile[,] grid, Camera camera)
	{
		int gridHeight = grid.GetLength(0);
		int gridWidth = grid.GetLength(1);

		layoutManager = new LayoutManager(gridHeight, gridWidth);
		layoutManager.setCamera(camera);

		anchorGrid = layoutManager.createAnchorGrid();

		// Foreground bodies exist only for tiles that are neither None nor Empty, while both
		// background layers cover every non-None cell, Empty ones included.
		tileGrid = layoutManager.createGameObjectGrid(grid, t => (!t.isType(TileType.None) && !t.isType(TileType.Empty)), anchorGrid, "Foreground Tile"); 
		backgroundGrid = layoutManager.createGameObjectGrid(grid, t => !t.isType(TileType.None), anchorGrid, "Background Tile");
		backgroundColorGrid = layoutManager.createGameObjectGrid(grid, t => !t.isType(TileType.None), anchorGrid, "Background Color Tile");
		
		addTileTexture(tileGrid, grid, layoutManager);
		addBackgroundTexture(backgroundGrid, layoutManager);
		addBackgroundColorTexture(backgroundColorGrid, layoutManager);

		// Only foreground tiles get animators; background objects stay static.
		animationManager = new AnimationManager();
		foreach (GameObject obj in tileGrid)
		{
			if (obj != null)
			{
				animationManager.attachTileAnimator(obj);
			}
		}
	}

	public void restoreGrid(Tile[,] newGrid)
	{
		int gridHeight = newGrid.GetLength(0);
		int gridWidth = newGrid.GetLength(1);

		// Reuses the anchors and layout from renderGrid, so newGrid must have the same size as the
		// grid first rendered.
		GameObject[,] newTileGrid = layoutManager.createGameObjectGrid(newGrid, t => (!t.isType(TileType.None) && !t.isType(TileType.Empty)), anchorGrid, "Foreground Tile");
		addTileTexture(newTileGrid, newGrid, layoutManager);
		foreach (GameObject obj in newTileGrid)
		{
			if (obj != null)
			{
				animationManager.attachTileAnimator(obj);
			}
		}

		// Old objects are destroyed and every new foreground object gets a stuck animation in the
		// same pass.
		for (int r = 0; r < gridHeight; ++r)
		{
			for (int c = 0; c < gridWidth; ++c)
			{
				if (tileGrid[r, c] != null)
				{
					GameObject.Destroy(tileGrid[r, c]);
				}
				if (newTileGrid[r, c] != null)
				{
					animationManager.startStuckAnimation(newTileGrid[r, c]);
				}
			}
		}
		
		tileGrid = newTileGrid;
	}

	/*
	 * This method is called every Update() in unity,
	 * so that animationManager can calculate appropiate state for its relative gameobjects to be rendered
	 */
	public bool update(float deltaTime)
	{
		return animationManager.update(deltaTime);
	}

	public bool isInAnimation()
	{
		return animationManager.isInAnimation();
	}

	public void startAppearAnimation(Tile t)
	{
		int row = t.row;
		int col = t.col;

		// Looks the object up by the tile's current cell, so the tileGrid slot must already hold
		// it.
		GameObject gameObject = tileGrid[row, col];
		animationManager.startAppearAnimation(gameObject);
	}

	public void startMoveAnimation(Tile from, Tile to)
	{
		int rowFrom = from.row;
		int colFrom = from.col;
		
		int rowTo = to.row;
		int colTo = to.col;

		GameObject gameObjectFrom = tileGrid[rowFrom, colFrom];
		Vector3 toPosition = anchorGrid[rowTo, colTo];
		float speed = 12f;

		animationManager.startMoveAnimation(gameObjectFrom, toPosition, speed);

		// tileGrid is updated before the move finishes, so later calls address the object by its
		// destination cell; any object already in the destination slot loses its reference here.
		tileGrid[rowTo, colTo] = gameObjectFrom;
		tileGrid[rowFrom, colFrom] = null;
	}

	public void startMergeAnimation(Tile from, Tile to)
	{
		int rowFrom = from.row;
		int colFrom = from.col;

		int rowTo = to.row;
		int colTo = to.col;

		GameObject gameObjectFrom = tileGrid[rowFrom, colFrom];
		GameObject gameObjectTo = tileGrid[rowTo, colTo];

		// The destination object is redrawn with the target tile's new content first. The moving
		// object drops to the to-be-killed orders 1 and 2, so it draws beneath static tiles at 3
		// and 4.
		updateTileTexture(gameObjectTo, to, layoutManager);
		LayoutManager.setObjectToToBeKilledLayer(gameObjectFrom);

		float speed = 12f;

		animationManager.startMergeAnimation(gameObjectFrom, gameObjectTo, speed);

		// Only the source slot is cleared; the destination slot keeps its object, now showing the
		// merged result.
		tileGrid[rowFrom, colFrom] = null;
	}

	public void startDisappearAnimation(Tile from, Tile to)
	{
		int rowFrom = from.row;
		int colFrom = from.col;
		int rowTo = to.row;
		int colTo = to.col;

		GameObject gameObjectFrom = tileGrid[rowFrom, colFrom];
		GameObject gameObjectTo = tileGrid[rowTo, colTo];

		// The destination is drawn from the target tile's type at this moment; a Disappearing
		// tile, for example, gets the expecting-remove body.
		updateTileTexture(gameObjectTo, to, layoutManager);
		LayoutManager.setObjectToToBeKilledLayer(gameObjectFrom);

		float speed = 12f;

		animationManager.startDisappearAnimation(gameObjectFrom, gameObjectTo, speed);

		// Both slots are cleared and the target tile is set to Empty, so the model and tileGrid
		// both show the cell vacant while AnimationManager still holds the two objects.
		tileGrid[rowFrom, colFrom] = null;
		tileGrid[rowTo, colTo] = null;
		to.setEmpty();
	}

	public void startStuckAnimation(Tile tile)
	{
		int row = tile.row;
		int col = tile.col;

		GameObject gameObject = tileGrid[row, col];
		animationManager.startStuckAnimation(gameObject);
	}

	/// <summary>
	/// Nulls each matching slot before destroying its object, so the grid never points at a
	/// destroyed object.
	/// </summary>
	private void destroyGameObjectOnCondition(GameObject[,] gameObjectGrid, Tile[,] grid, Predicate<Tile> condition)
	{
		int gridHeight = grid.GetLength(0);
		int gridWidth = grid.GetLength(1);
		for (int r = 0; r < gridHeight; ++r)
		{
			for (int c = 0; c < gridWidth; ++c)
			{
				Tile t = grid[r, c];
				if (condition(t))
				{
					GameObject o = gameObjectGrid[r, c];
					gameObjectGrid[r, c] = null;
					GameObject.Destroy(o);
				}
			}
		}
	}

	private void updateTileTexture(GameObject tileGameObject, Tile tile, LayoutManager layoutManager)
	{
		Texture2D texture = TileTextureManager.getTileTexture(tile);
		Sprite sprite = layoutManager.createSpriteWithTexture2D(texture);
		
		// Replaces sprites on existing renderers rather than adding components, so the object must
		// already have been built by addTileTexture.
		SpriteRenderer spriteRenderer = tileGameObject.GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = sprite;

		Texture2D textureText = TileTextureManager.getTileTextTexture(tile);
		Sprite spriteText = layoutManager.createSpriteWithTexture2D(textureText);
		
		GameObject tileTextGameObject = tileGameObject.transform.GetChild(0).gameObject;
		SpriteRenderer spriteRendererText = tileTextGameObject.GetComponent<SpriteRenderer>();
		spriteRendererText.sprite = spriteText;
	}

	private void addTileTexture(GameObject[,] tileGameObjectGrid, Tile[,] grid, LayoutManager layoutManager)
	{
		int gridHeight = tileGameObjectGrid.GetLength(0);
		int gridWidth = tileGameObjectGrid.GetLength(1);

		for (int r = 0; r < gridHeight; ++r)
		{
			for (int c = 0; c < gridWidth; ++c)
			{
				if (tileGameObjectGrid[r, c] == null)
					continue;
				
				Tile tile = grid[r, c];
				Texture2D texture = TileTextureManager.getTileTexture(tile);
				Sprite sprite = layoutManager.createSpriteWithTexture2D(texture);
				

				GameObject tileGameObject = tileGameObjectGrid[r, c];
				// Each cell gets its own Sprite, but the textures behind them come from
				// ResourceManager's cache.
				SpriteRenderer spriteRenderer = tileGameObject.AddComponent<SpriteRenderer>();
				spriteRenderer.sprite = sprite;
				spriteRenderer.sortingOrder = LayoutManager.staticTileLayer;

				Texture2D textureText = TileTextureManager.getTileTextTexture(tile);
				Sprite spriteText = layoutManager.createSpriteWithTexture2D(textureText);
				
				GameObject tileTextGameObject = new GameObject();
				tileTextGameObject.name = "Character";
				SpriteRenderer spriteRendererText = tileTextGameObject.AddComponent<SpriteRenderer>();
				spriteRendererText.sprite = spriteText;
				spriteRendererText.sortingOrder = LayoutManager.staticTileTextLayer;
				// The child is placed and scaled in world space before parenting, and SetParent
				// keeps its world transform. The character therefore shows 0.7 units wide inside a
				// 1.032-unit tile, with a local scale of about 0.678.
				tileTextGameObject.transform.position = tileGameObject.transform.position;
				tileTextGameObject.transform.localScale = layoutManager.getTileTextScale();
				tileTextGameObject.transform.SetParent(tileGameObject.transform);
			}
		}
	}

	private void addBackgroundTexture(GameObject[,] backgroundGameObjectGrid, LayoutManager layoutManager)
	{
		int gridHeight = backgroundGameObjectGrid.GetLength(0);
		int gridWidth = backgroundGameObjectGrid.GetLength(1);

		for (int r = 0; r < gridHeight; ++r)
		{
			for (int c = 0; c < gridWidth; ++c)
			{
				if (backgroundGameObjectGrid[r, c] == null)
					continue;
				
				// Every background cell uses the same Empty tile texture at sorting order 0.
				Texture2D backgroundTexture = TileTextureManager.getBackgroundTileTexture();
				Sprite backgroundSprite = layoutManager.createSpriteWithTexture2D(backgroundTexture);
				
				GameObject backgroundGameObject = backgroundGameObjectGrid[r, c];
				SpriteRenderer backgroundSpriteRenderer = backgroundGameObject.AddComponent<SpriteRenderer>();
				backgroundSpriteRenderer.sprite = backgroundSprite;
				backgroundSpriteRenderer.sortingOrder = LayoutManager.backgroundTileLayer;
			}
		}
	}

	private void addBackgroundColorTexture(GameObject[,] backgroundColorGameObjectGrid, LayoutManager layoutManager)
	{
		int gridHeight = backgroundColorGameObjectGrid.GetLength(0);
		int gridWidth = backgroundColorGameObjectGrid.GetLength(1);

		for (int r = 0; r < gridHeight; ++r)
		{
			for (int c = 0; c < gridWidth; ++c)
			{
				if (backgroundColorGameObjectGrid[r, c] == null)
					continue;
				
				Texture2D backgroundTexture = TileTextureManager.getBackgroundColorTileTexture();
				Sprite backgroundSprite = layoutManager.createSpriteWithTexture2D(backgroundTexture);
				
				GameObject backgroundGameObject = backgroundColorGameObjectGrid[r, c];
				SpriteRenderer backgroundSpriteRenderer = backgroundGameObject.AddComponent<SpriteRenderer>();
				backgroundSpriteRenderer.sprite = backgroundSprite;
				backgroundSpriteRenderer.sortingOrder = LayoutManager.backgroundColorLayer;
				// Scale 1.1 overrides the 1.032 tile size, so each colour square overlaps its
				// neighbours; at order -1 it draws beneath every other board layer.
				backgroundGameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1);
			}
		}
	}
}
