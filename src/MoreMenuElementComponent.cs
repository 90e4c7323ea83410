/*
 * Forwards a menu-hide call to the assigned BoardUIManager, which must be set.
 */
using UnityEngine;

public class MoreMenuElementComponent : MonoBehaviour 
{
	public BoardUIManager uiManager;

	public void hideMenuCanvas()
	{
		uiManager.hideMenuCanvas();
	}
}
