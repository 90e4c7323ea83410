/*
 * Builds the dictionary scene with one cell cloned from a template per character known to
 * DictionaryManager. A cell is filled with thumbnail, pronunciation and explanation if the
 * character is elementary or discovered in saved progress, and greyed out otherwise. Awake sizes
 * the scroll content and grid spacing from the screen width, and returnToLevel fades back to the
 * Board scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class DictionaryUIManager : MonoBehaviour 
{
	public GameObject contentContainer;
	public GameObject content;
	public GameObject sampleCell;

	private void Awake()
	{
		int width = Screen.width;
		// Example: a 1000 pixel wide screen gives borders of 50, 900 for cells, cells of 300 and a
		// content height of 38*300 + 39*50 = 13350, room for 38 rows with a gap above, between and
		// below.
		int borderSpace = (int)(width * 0.05);
		int containerSpace = width - 2 * borderSpace;
		int cellSize = containerSpace / 3;
		int height = 38 * cellSize + 39 * borderSpace;

		loadCells();
		
		contentContainer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

		AutoGridLayout contentGrid = content.GetComponent<AutoGridLayout>();
		contentGrid.spacing = new Vector2(borderSpace, borderSpace);
		contentGrid.padding = new RectOffset(borderSpace, borderSpace, borderSpace, borderSpace);
	}

	private void loadCells()
	{
		List<char> chars = DictionaryManager.getCharacters();
		foreach (char ch in chars)
		{
			// Clones are activated explicitly so they show even when the template object is
			// inactive.
			GameObject cell = Object.Instantiate(sampleCell, content.transform);
			cell.SetActive(true);

			DictionaryCellController controller = cell.GetComponent<DictionaryCellController>();

			if (!DictionaryManager.isElementaryChar(ch) && !ProgressManager.isCharDiscovered(ch))
			{
				controller.disable();
			}
			else
			{
				controller.loadThumbnail(ch);
				controller.loadPronounciation(DictionaryManager.getPronounciation(ch));
				controller.loadExplanation(DictionaryManager.getExplanation(ch));
			}
		}
	}

	public void returnToLevel()
	{
		Initiate.Fade("Board", Color.black, 2f);
	}
}
