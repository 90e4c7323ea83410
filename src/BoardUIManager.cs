/*
 * Drives the board's UI: the level title, the more-menu canvas and its animated panel and
 * backdrop, and the dictionary button. showMenu enables the canvas before firing the enter
 * triggers. hideMenu only fires the exit triggers, so the canvas stays enabled until
 * hideMenuCanvas is called. GameManager ignores input while that canvas is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoardUIManager : MonoBehaviour
{
    public GameObject levelTitle;
    public GameObject moreMenuCanvas;
    public GameObject moreMenuPanel;
    public GameObject moreMenuBackground;
    public GameObject dictionaryButton;
    public GameObject popCanvas;

    public void setLevelTitle(int levelNo)
    {
        levelTitle.GetComponent<Text>().text = LevelNumberConverter.intToString(levelNo);
    }

    public void showMenu()
    {
        moreMenuCanvas.GetComponent<Canvas>().enabled = true;
        moreMenuPanel.GetComponent<Animator>().SetTrigger("Enter");
        moreMenuBackground.GetComponent<Animator>().SetTrigger("FadeIn");
    }

    public void hideMenu()
    {
        moreMenuPanel.GetComponent<Animator>().SetTrigger("Exit");
        moreMenuBackground.GetComponent<Animator>().SetTrigger("FadeOut");
    }

    public void hideMenuCanvas()
    {
        moreMenuCanvas.GetComponent<Canvas>().enabled = false;
    }

    public void shakeDictionaryButton()
    {
        dictionaryButton.GetComponent<Animator>().SetTrigger("Shake");
    }
}
