/*
 * Fills one dictionary cell: a sprite from the character's solid texture, plus pronunciation and
 * explanation texts. Alternatively, disable hides all three child objects and tints the cell's own
 * Image with disabledColor. Each method looks up its component on every call, so the referenced
 * objects must carry Image or Text components.
 */
using UnityEngine;
using UnityEngine.UI;

public class DictionaryCellController : MonoBehaviour 
{
	public GameObject thumbnail;
	public GameObject pronounciation;
	public GameObject explanation;

	public Color disabledColor;

	public void loadThumbnail(char ch)
	{
		Texture2D texture = ResourceManager.Load<Texture2D>(string.Format("Textures/Characters/Solid/{0}", ch));
		var rect = new Rect(0, 0, texture.width, texture.height);
		var center = new Vector2(0.5f, 0.5f);
		// Using the texture width as pixels per unit makes the sprite one world unit wide.
		var pixelsPerUnit = texture.width;
		var extrude = 0;
		var sprite = Sprite.Create(texture, rect, center, pixelsPerUnit, (uint)extrude);
		thumbnail.GetComponent<Image>().sprite = sprite;
	}

	public void loadPronounciation(string pronounciation)
	{
		this.pronounciation.GetComponent<Text>().text = pronounciation;
	}

	public void loadExplanation(string explanation)
	{
		this.explanation.GetComponent<Text>().text = explanation;
	}

	public void disable()
	{
		thumbnail.SetActive(false);
		pronounciation.SetActive(false);
		explanation.SetActive(false);

		Image image = this.GetComponent<Image>();
		image.color = disabledColor;
	}
}
