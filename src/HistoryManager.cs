using System.Collections.Generic;
using UnityEngine;

public class HistoryManager
{
    private static readonly int capacity = -1;
    private static LinkedList<Tile[,]> history = new LinkedList<Tile[,]>();

    // stagedSnapshot will only be committed to history if some tile are actually moved
    private static Tile[,] stagedSnapshot = null;

    private static int savedLevelNo = 0;
    private static Tile[,] savedProgress = null;

    public static void stageSnapshot(Tile[,] grid)
    {
        if (stagedSnapshot == null)
        {
            stagedSnapshot = createCopy(grid);
        }
    }

    public static Tile[,] createCopy(Tile[,] grid)
    {
        int height = grid.GetLength(0);
        int width = grid.GetLength(1);
        Tile[,] copy = new Tile[height, width];

        for (int i = 0; i < height; i++)
        {
            for (int j = 0; j < width; j++)
            {
                if (grid[i, j] == null)
                {
                    continue;
                }
                copy[i, j] = new Tile(grid[i, j]);
            }
        }

        return copy;
    }

    public static void commitSnapshot()
    {
        if (stagedSnapshot != null)
        {
            history.AddLast(stagedSnapshot);
            stagedSnapshot = null;
            if (capacity > 0 && history.Count > capacity)
            {
                history.RemoveFirst();
            }
        }
#if UNITY_EDITOR
        else
        {
            Debug.LogWarning("There is no staged snapshot to commit.");
        }
#endif
    }

    public static bool hasHistory()
    {
        return history.Count != 0;
    }

    public static void clearHistory()
    {
        history = new LinkedList<Tile[,]>();
        stagedSnapshot = null;
    }

    public static Tile[,] removeAndRetrieveLastSnapshot()
    {
        Tile[,] snapshot = history.Last.Value;
        history.RemoveLast();
        // A snapshot staged by a move that changed nothing no longer matches the restored grid.
        stagedSnapshot = null;
        return snapshot;
    }

    public static bool hasSavedProgress()
    {
        return savedProgress != null;
    }

    public static void clearSavedProgress()
    {
        savedProgress = null;
    }

    public static void saveProgress(int levelNo, Tile[,] grid)
    {
        savedLevelNo = levelNo;
        savedProgress = createCopy(grid);
    }

    public static int getSavedLevelNo()
    {
        return savedLevelNo;
    }

    public static Tile[,] getSavedProgress()
    {
        return savedProgress;
    }
}
