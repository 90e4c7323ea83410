using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Initiate
{
    /// <summary>
    /// Shared by every caller. While true, each Fade call does nothing until DoneFading clears it.
    /// </summary>
    private static bool areWeFading = false;

	/// <summary>
	/// Fade to black and to the new scene
	/// </summary>
	/// <param name="scene">Scene name to jump at</param>
	/// <param name="col">Color, it is better to specify the color of the new scene</param>
	/// <param name="multiplier">The speed of changing from transparent to opaque</param>
	public static void Fade(string scene , Color col , float multiplier)
	{
        if (!areWeFading)
        {
            GameObject faderObject = new GameObject();
            faderObject.name = "Fader";
            Canvas canvas = faderObject.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            // Overlay canvas on the scene-load mask layer, so the fade is sorted against the
            // scene's own UI.
            canvas.sortingOrder = LayoutManager.sceneLoadMaskLayer;
            faderObject.AddComponent<Fader>();
            faderObject.AddComponent<CanvasGroup>();
            faderObject.AddComponent<GraphicRaycaster>();
            faderObject.AddComponent<Image>();
            Fader fader = faderObject.GetComponent<Fader>();
            // The multiplier is passed on as the fade speed.
            fader.fadeDamp = multiplier;
            fader.fadeScene = scene;
            fader.fadeColor = col;

            fader.start = true;
            // Set before the fader starts, so a second Fade during this one creates no second
            // Fader.
            areWeFading = true;

            fader.InitiateFader();
        }
	}

    public static void DoneFading()
    {
        areWeFading = false;
    }

    public static bool isFading()
    {
        return areWeFading;
    }
}
