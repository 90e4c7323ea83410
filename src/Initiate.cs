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
            GameObject init = new GameObject();
            init.name = "Fader";
            Canvas obj = init.AddComponent<Canvas>();
            obj.renderMode = RenderMode.ScreenSpaceOverlay;
            // Overlay canvas on the scene-load mask layer, so the fade is sorted against the
            // scene's own UI.
            obj.sortingOrder = LayoutManager.sceneLoadMaskLayer;
            init.AddComponent<Fader>();
            init.AddComponent<CanvasGroup>();
            init.AddComponent<GraphicRaycaster>();
            init.AddComponent<Image>();
            Fader fad = init.GetComponent<Fader>();
            // The multiplier is passed on as the fade speed.
            fad.fadeDamp = multiplier;
            fad.fadeScene = scene;
            fad.fadeColor = col;

            fad.start = true;
            // Set before the fader starts, so a second Fade during this one creates no second
            // Fader.
            areWeFading = true;

            fad.InitiateFader();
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
