/*
 * Builds the level-select screen. It clones a template cell for every level, locks levels beyond
 * the furthest visible one, and sizes the scroll content and grid spacing from the screen width.
 */
using UnityEngine;

public class LevelSelectUIManager : MonoBehaviour
{
	public GameObject contentContainer, content, sampleCell, backButton;
	/// <summary>
	/// Static, so a value set through setBackButtonEnabled before this scene loads is applied in
	/// the next Awake.
	/// </summary>
	static bool backButtonEnabled = false;
	
	private void Awake()
	{
		backButton.SetActive(backButtonEnabled);

		var screenWidth = Screen.width;
		
		// For a width of 1080, the margin is 108, the cell width is (1080-324)/2 = 378, and the
		// content height is 18*378+19*108 = 8856. That is two columns and 18 rows with margins
		// between and around them.
		var cellMargin = (int)(screenWidth * 0.1);
		var cellWidth = (screenWidth - 3 * cellMargin) / 2;
		
		var contentHeight = 18 * cellWidth + 19 * cellMargin;
		
		loadCells();
		
		var contentContainerTransform = contentContainer.GetComponent<RectTransform>();
		
		contentContainerTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, contentHeight);
		
		var contentLayoutGroup = content.GetComponent<AutoGridLayout>();
		
		contentLayoutGroup.spacing = new Vector2(cellMargin, cellMargin);
		contentLayoutGroup.padding = new RectOffset(cellMargin, cellMargin, cellMargin, cellMargin);
	}
	
	private void loadCells()
	{
		var minLevelNo = ProgressManager.getMinLevelNo();
		var maxLevelNo = ProgressManager.getMaxLevelNo();
		
		var maxVisibleLevelNo = ProgressManager.getMaxVisibleLevelNo();
		
		// The range includes both ends, and each clone is made active and parented under content.
		for(var levelNo = minLevelNo; levelNo <= maxLevelNo; levelNo++)
		{
		    var newCell = UnityEngine.Object.Instantiate(sampleCell, content.transform);
			newCell.SetActive(true);

		    var cellController = newCell.GetComponent<LevelCellController>();

			cellController.levelNo = levelNo;
			cellController.loadLevelThumbnail();
			cellController.loadLevelTitle();

			// Cells above the furthest visible level get the lock mask.
			if(levelNo > maxVisibleLevelNo)
				cellController.setUnselectable();
		}
	}
	
	public void returnToLevel()
	{
		Initiate.Fade("Board", Color.black, 2.0f);
	}

	public static void setBackButtonEnabled(bool enabled)
	{
		backButtonEnabled = enabled;
	}
}
