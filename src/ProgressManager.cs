/*
 * Keeps player progress in PlayerPrefs: the current level, the highest level reached, and a
 * presence-only key per discovered character. Levels run from 1 to 36.
 */
using UnityEngine;

public class ProgressManager 
{
	private static int maxLevelNo = 36;

	public static int getMinLevelNo()
	{
		return 1;
	}

	public static int getMaxLevelNo()
	{
		return maxLevelNo;
	}

	public static int getMaxVisibleLevelNo()
	{
		return PlayerPrefs.GetInt("maxVisibleLevelNo", 1);
	}

	private static void setMaxVisibleLevelNo(int levelNo)
	{
		PlayerPrefs.SetInt("maxVisibleLevelNo", levelNo);
	}

	public static int getCurrentLevelNo()
	{
		// Stored values above 36 read back as 36, so incrementing from 36 stores 37 but this still
		// returns 36.
		return Mathf.Min(PlayerPrefs.GetInt("currentLevelNo", 1), maxLevelNo);
	}

	public static void setCurrentLevelNo(int levelNo)
	{
		// The highest level reached only ever rises here; moving back to a lower level leaves it
		// unchanged.
		int maxVisibleLevelNo = getMaxVisibleLevelNo();
		PlayerPrefs.SetInt("currentLevelNo", levelNo);
		if (levelNo > maxVisibleLevelNo)
		{
			setMaxVisibleLevelNo(levelNo);
		}
	}

	public static void incrementCurrentLevel()
	{
		int currentLevel = getCurrentLevelNo();
		setCurrentLevelNo(currentLevel + 1);
	}

	public static bool isCharDiscovered(char ch)
	{
		return PlayerPrefs.HasKey(string.Format("d{0}", (int)ch));
	}

	/// <summary>
	/// Returns true only if the character was already discovered; the first call records it and
	/// returns false.
	/// </summary>
	public static bool setCharDiscovered(char ch)
	{
		if (!isCharDiscovered(ch))
		{
			PlayerPrefs.SetInt(string.Format("d{0}", (int)ch), 0);
			return false;
		}
		return true;
	}
}
