/*
 * Shows tutorial hints on the first visit to levels 1 and 4. It also shows queued dictionary
 * characters one at a time in a shared popup, each for SHOWTIME seconds. addDictionary fills a
 * static queue, and Update takes the oldest entry once the previous popup's timer has run out.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildManager : MonoBehaviour
{
	public GameObject MoveGuildObj, CombineGuildObj, DictionaryObj;
	public static List<char> DictionaryList = new List<char>();
	private const float SHOWTIME = 7.0f;
	/// <summary>
	/// Starts negative so the first queued character shows on the first Update.
	/// </summary>
	private float showTime = -100.0f;

	// Use this for initialization
	void Start ()
	{
		if (ProgressManager.getMaxVisibleLevelNo () == 1 && ProgressManager.getCurrentLevelNo () == 1)
			MoveGuildObj.SetActive (true);
		if (ProgressManager.getMaxVisibleLevelNo () == 4 && ProgressManager.getCurrentLevelNo () == 4)
			CombineGuildObj.SetActive (true);
	}

	// Update is called once per frame
	void Update ()
	{
		// A new entry is taken only after the timer goes below zero, so entries never interrupt
		// one another. Duplicate characters are each shown again.
		if (DictionaryList.Count > 0 && showTime < 0)
		{
			showTime = SHOWTIME;

			DictionaryObj.SetActive (true);
			
			DictionaryCellController dictionaryCellController = DictionaryObj.GetComponent<DictionaryCellController>();
			
			dictionaryCellController.loadThumbnail (DictionaryList[0]);
			dictionaryCellController.loadExplanation (DictionaryManager.getExplanation (DictionaryList[0]));
			dictionaryCellController.loadPronounciation (DictionaryManager.getPronounciation (DictionaryList[0]));

			DictionaryList.RemoveAt (0);
		}

		// The countdown runs only while the popup is active, and the popup hides once the
		// countdown passes zero.
		if (DictionaryObj.activeSelf)
		{
			showTime -= Time.deltaTime;
			if (showTime < 0)
				DictionaryObj.SetActive (false);
		}
	}

	public static void addDictionary (char ch)
	{
		DictionaryList.Add(ch);
	}
}
