/*
 * One cell in the level-select grid: it shows a level's thumbnail and title, can be locked, and
 * jumps to the board on selection.
 */
using UnityEngine;

public class LevelCellController : MonoBehaviour
{
	public int levelNo;
	public GameObject lockMask, levelThumbnail, levelTitle, selectLevelButton;
	
	public void loadLevelThumbnail()
	{
		// Level 12, for example, loads "Textures/Levels/lv12".
		var texture = ResourceManager.Load<Texture2D>(string.Format("Textures/Levels/lv{0}", levelNo));

		var pivot = new Vector2(0.5f, 0.5f);
		var rect = new Rect(0.0f, 0.0f, texture.width, texture.height);
		
		// Pixels-per-unit equals the texture width, so the sprite is one unit wide.
		levelThumbnail.GetComponent<UnityEngine.UI.Image>().sprite = UnityEngine.Sprite.Create(texture, rect, pivot, texture.width);
	}
	
	public void loadLevelTitle()
	{
		levelTitle.GetComponent<UnityEngine.UI.Text>().text = LevelNumberConverter.intToString(levelNo);
	}
	
	public void setUnselectable()
	{
		lockMask.SetActive(true);
	}
	
	/// <summary>
	/// The chosen level is stored first, so the Board scene can read it after the fade.
	/// </summary>
	public void jumpToLevel()
	{
		ProgressManager.setCurrentLevelNo(levelNo);
		Initiate.Fade("Board", Color.black, 2.0f);
	}
}
