/*
 * Runs one level. It loads the grid, builds row and column views of the same Tile objects, and
 * sets the target score to the number of Expecting and ExpectingRemove slots. Each frame it
 * advances animations and, only when nothing is animating, fading or covering the board, reads one
 * input and either undoes a move or slides every line one step. Before a move it stages a grid
 * copy in HistoryManager and commits it only if a tile changed. When the score reaches the target
 * it advances the level or returns to level select.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private int levelNo;
    private Tile[,] grid;
    /// <summary>
    /// rows[i][j] and cols[j][i] hold the same Tile object as grid[i, j], so a change through one
    /// view shows in all of them. Both views must be rebuilt whenever grid is replaced.
    /// </summary>
    private Tile[][] rows;
    private Tile[][] cols;
    private VisualManager visualManager;
    private InputManager inputManager;
    private AudioManager audioManager;
    private BoardUIManager uiManager;

    //ç´¯ç©ææç
    private BackgroundManager bgManager;

    private int targetScore;
    private int currentScore;

    //popçå®¶
    Canvas moreMenuCanvas;
    Canvas PopCanvas;

    public Camera mainCamera;

    void Awake()
    {
        Input.multiTouchEnabled = false;
        levelNo = ProgressManager.getCurrentLevelNo();
        // Saved progress is used only if it belongs to this level, and it is cleared either way.
        // History is cleared only on a fresh load, so undo still works after a trip to the
        // dictionary and back.
        if (HistoryManager.hasSavedProgress() && levelNo == HistoryManager.getSavedLevelNo())
        {
            grid = HistoryManager.getSavedProgress();
            HistoryManager.clearSavedProgress();
        }
        else
        {
            grid = LevelLoadManager.loadLevel(levelNo);
            HistoryManager.clearHistory();
            HistoryManager.clearSavedProgress();
        }
        int height = grid.GetLength(0);
        int width = grid.GetLength(1);
        rows = new Tile[height][];
        for (int i = 0; i < height; i++)
        {
            rows[i] = new Tile[width];
            for (int j = 0; j < width; j++)
            {
                rows[i][j] = grid[i, j];
            }
        }
        cols = new Tile[width][];
        for (int i = 0; i < width; i++)
        {
            cols[i] = new Tile[height];
            for (int j = 0; j < height; j++)
            {
                cols[i][j] = grid[j, i];
            }
        }

        inputManager = new InputManager();
        visualManager = new VisualManager();

        bgManager = gameObject.GetComponent<BackgroundManager>();

        audioManager = FindObjectOfType<AudioManager>();
        uiManager = FindObjectOfType<BoardUIManager>();
        uiManager.setLevelTitle(levelNo);

        targetScore = 0;
        currentScore = 0;
        // For example, a grid with two Expecting slots and one ExpectingRemove slot gives a target
        // of 3.
        foreach (Tile tile in grid)
        {
            if (tile.isType(TileType.Expecting) || tile.isType(TileType.ExpectingRemove))
            {
                targetScore += 1;
            }
        }

        MergeRuleManager.loadRulesIfNotLoaded();
        visualManager.renderGrid(grid, mainCamera);

        moreMenuCanvas = uiManager.moreMenuCanvas.GetComponent<Canvas>();
        PopCanvas = uiManager.popCanvas.GetComponent<Canvas>();
    }

    void Update()
    {
        // Animations advance before the fade check, so they keep playing during a scene fade.
        bool inAnimation = visualManager.update(Time.deltaTime);
        if (Initiate.isFading())
        {
            return;
        }

        // Checked before input. A level with no slots has a target of 0 and ends on the first
        // frame that is not fading.
        if (currentScore == targetScore)
        {
            finishLevel();
            return;
        }

        if (!inAnimation && !moreMenuCanvas.enabled && !PopCanvas.enabled)
        {
            UserInput input = inputManager.getInput();
            switch (input)
            {
                case UserInput.None:
                    // do nothing
                    break;
                case UserInput.Undo:
                    undo();
                    break;
                default:
                    tryMove(input);
                    break;
            }
        }
    }

    private void finishLevel()
    {
        // Because backButtonEnabled is false, no progress is saved for a finished level.
        if (levelNo == ProgressManager.getMaxLevelNo()) // last level won't increment max level so just jump back to level select
        {
            jumpToLevelSelectScene(false);
        }
        else
        {
            ProgressManager.incrementCurrentLevel();
            restart();
        }
    }

    //popcanvas
    public void undoHandler()
    {
        // The key is "undo" plus the level number. Until it is set to a nonzero value the popup is
        // shown; after that the undo is queued in inputManager and handled on a later frame's
        // getInput.
        if (PlayerPrefs.GetInt("undo" + ProgressManager.getCurrentLevelNo().ToString(), 0) == 0)
        {
            PopCanvas.enabled = true;
        }
        else
        {
            inputManager.undo();
        }
    }

    //popcanvas
    public void PopCanvasYes()
    {
        // The level's undo is unlocked and the popup closed only when showAD returns true;
        // otherwise the popup stays open.
        if(Advertisement.showAD()){
            PopCanvas.enabled = false;
            PlayerPrefs.SetInt("undo" + ProgressManager.getCurrentLevelNo().ToString(), 1);
        }
    }
    //popcanvas
    public void PopCanvasNo()
    {
        PopCanvas.enabled = false;
    }



    private void undo()
    {
        // With no history, undo does nothing and plays no sound.
        if (!HistoryManager.hasHistory())
        {
            return;
        }
        Tile[,] snapshot = HistoryManager.removeAndRetrieveLastSnapshot();
        restoreGrid(snapshot);
        audioManager.playUndoSoundEffect();
    }

    public void restart()
    {
        Initiate.Fade("Board", Color.black, 2.0f);
    }

    public void jumpToLevelSelectScene(bool backButtonEnabled)
    {
        LevelSelectUIManager.setBackButtonEnabled(backButtonEnabled);
        if (backButtonEnabled)
        {
            // save progress if back button is enabled. Otherwise the player had finished the level anyway.
            HistoryManager.saveProgress(levelNo, grid);
        }
        Initiate.Fade("LevelSelect", Color.black, 2.0f);
    }

    public void jumpToDictionaryScene()
    {
        HistoryManager.saveProgress(levelNo, grid);
        Initiate.Fade("Dictionary", Color.black, 2.0f);
    }

    private void tryMove(UserInput direction)
    {
        LinkedList<Tile> stuckTiles = new LinkedList<Tile>();
        // The copy is made only if nothing is staged yet. A move that changes nothing leaves its
        // copy staged, and that copy still matches the unchanged grid for the next try.
        HistoryManager.stageSnapshot(grid);
        bool moveOccured = move(direction, stuckTiles);
        if (moveOccured)
        {
            audioManager.playMoveSoundEffect();
            HistoryManager.commitSnapshot();
        }
        else
        {
            audioManager.playWrongSoundEffect();
            // Stuck animations play only when no line in the whole move changed.
            foreach (Tile stuckTile in stuckTiles)
            {
                visualManager.startStuckAnimation(stuckTile);
            }
        }
    }

    private bool move(UserInput direction, LinkedList<Tile> stuckTiles)
    {
        switch (direction)
        {
            case UserInput.Left:
            case UserInput.Right:
                return move(rows, direction, stuckTiles);
            case UserInput.Up:
            case UserInput.Down:
                return move(cols, direction, stuckTiles);
            default:
                return false;
        }
    }

    private bool move(Tile[][] lines, UserInput direction, LinkedList<Tile> stuckTiles)
    {
        bool moveOccured = false;
        // Every line is processed even after one has moved, because the result is ORed in after
        // each call rather than short-circuiting.
        foreach (Tile[] line in lines)
        {
            if (move(line, direction, stuckTiles))
            {
                moveOccured = true;
            }
        }
        return moveOccured;
    }

    private bool move(Tile[] line, UserInput direction, LinkedList<Tile> stuckTiles)
    {
        // forward means the direction from the last tile to the first tile
        bool movingForward = (direction == UserInput.Left || direction == UserInput.Up);
        // One pass moves each tile at most one cell. Moving left on [_, A, B, _]: at i=1 A moves
        // to 0, at i=2 B moves into the now empty 1, and i=3 is empty, giving [A, B, _, _]. Moving
        // right starts at Length - 2 and walks down to 0, looking at i + 1.
        int startIndex = movingForward ? 1 : (line.Length - 2);
        System.Func<int, bool> inRange = movingForward ? (i => i <= (line.Length - 1)) : (System.Func<int, bool>)(i => i >= 0);
        System.Func<int, int> nextIndex = movingForward ? (i => i + 1) : (System.Func<int, int>)(i => i - 1); // move to next tile
        System.Func<int, int> prevIndex = movingForward ? (i => i - 1) : (System.Func<int, int>)(i => i + 1); // try to merge with the previous tile

        bool moveOccured = false;
        for (int i = startIndex; inRange(i); i = nextIndex(i))
        {
            int indicatedIndex = prevIndex(i);
            Tile currentTile = line[i];
            Tile indicatedTile = line[indicatedIndex];

            if (currentTile.isType(TileType.Character))
            {
                if (indicatedTile.isType(TileType.Empty))
                {
                    visualManager.startMoveAnimation(currentTile, indicatedTile);
                    currentTile.exchangeContentWith(indicatedTile);
                    moveOccured = true;
                }
                else if (indicatedTile.isType(TileType.Character))
                {
                    // A null result means no rule joins these two tiles, and the moving tile is
                    // reported as stuck.
                    Tile mergedTile = MergeRuleManager.tryMerge(currentTile, indicatedTile, direction);
                    if (mergedTile != null)
                    {
                        currentTile.setEmpty();
                        indicatedTile.exchangeContentWith(mergedTile);
                        visualManager.startMergeAnimation(currentTile, indicatedTile);
                        // Runs after the exchange, so getChar returns the merged character.
                        markAsDiscoveredIfNot(indicatedTile.getChar());
                        moveOccured = true;
                        audioManager.playCombineSoundEffect();
                    }
                    else
                    {
                        stuckTiles.AddLast(currentTile);
                    }
                }
                else if (indicatedTile.isType(TileType.Expecting))
                {
                    // A character fills an Expecting slot only if it matches exactly. The slot
                    // turns fulfilled, so it is no longer counted when restoreGrid recounts the
                    // score.
                    if (currentTile.getChar() == indicatedTile.getChar())
                    {
                        currentTile.setEmpty();
                        indicatedTile.setFulfilled();
                        visualManager.startMergeAnimation(currentTile, indicatedTile);
                        moveOccured = true;
                        currentScore += 1;
                        audioManager.playRightSoundEffect();
                        bgManager.Add();
                    }
                    else
                    {
                        stuckTiles.AddLast(currentTile);
                    }
                }
                else if (indicatedTile.isType(TileType.ExpectingRemove))
                {
                    if (currentTile.getChar() == indicatedTile.getChar())
                    {
                        currentTile.setEmpty();
                        indicatedTile.setDisappearing();
                        // An ExpectingRemove slot turns disappearing, and its animation fades and
                        // destroys the target object.
                        visualManager.startDisappearAnimation(currentTile, indicatedTile);
                        moveOccured = true;
                        currentScore += 1;
                        audioManager.playRightSoundEffect();
                        bgManager.Add();
                    }
                    else
                    {
                        stuckTiles.AddLast(currentTile);
                    }
                }
            }
        }

        return moveOccured;
    }

    private void markAsDiscoveredIfNot(char ch)
    {
        // A false return means the character was new, which triggers the button shake and the
        // dictionary entry.
        bool isDiscovered = ProgressManager.setCharDiscovered(ch);
        if (!isDiscovered)
        {
            uiManager.shakeDictionaryButton();
            // new character discovered
            GuildManager.addDictionary(ch);
        }
    }

    private void restoreGrid(Tile[,] snapshot)
    {
        // The score is rebuilt as the target minus the slots still open, for example target 3 with
        // 2 open slots gives 1.
        grid = snapshot;
        visualManager.restoreGrid(snapshot);
        int height = grid.GetLength(0);
        int width = grid.GetLength(1);
        // same as in constructor
        currentScore = targetScore;
        // After an undo the score is the target less the slots still open, so removed slots count
        // as filled.
        foreach (Tile tile in grid)
        {
            if (tile.isType(TileType.Expecting) || tile.isType(TileType.ExpectingRemove))
            {
                currentScore -= 1;
            }
        }
        // The views must point at the new snapshot's tiles, or later moves would change the
        // discarded grid.
        rows = new Tile[height][];
        for (int i = 0; i < height; i++)
        {
            rows[i] = new Tile[width];
            for (int j = 0; j < width; j++)
            {
                rows[i][j] = grid[i, j];
            }
        }
        cols = new Tile[width][];
        for (int i = 0; i < width; i++)
        {
            cols[i] = new Tile[height];
            for (int j = 0; j < height; j++)
            {
                cols[i][j] = grid[j, i];
            }
        }
    }
}
