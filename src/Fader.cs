using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Created by Initiate.Fade: fades fadeColor in at fadeDamp per second, loads fadeScene once the
/// screen is covered, fades back out, then lets Initiate fade again and removes itself.
/// </summary>
public class Fader : MonoBehaviour
{
	public float fadeDamp;
	public string fadeScene;
	public Color fadeColor;
	public bool start;

	private CanvasGroup canvasGroup;
	private bool sceneLoaded;

	public void InitiateFader()
	{
		// Survives the scene load, so the fade out plays over the new scene.
		DontDestroyOnLoad(gameObject);
		GetComponent<Image>().color = fadeColor;
		canvasGroup = GetComponent<CanvasGroup>();
		canvasGroup.alpha = 0;
	}

	void Update()
	{
		if (!start)
		{
			return;
		}
		if (!sceneLoaded)
		{
			canvasGroup.alpha = Mathf.Min(canvasGroup.alpha + fadeDamp * Time.deltaTime, 1);
			if (canvasGroup.alpha >= 1)
			{
				sceneLoaded = true;
				SceneManager.LoadScene(fadeScene);
			}
		}
		else
		{
			canvasGroup.alpha = Mathf.Max(canvasGroup.alpha - fadeDamp * Time.deltaTime, 0);
			if (canvasGroup.alpha <= 0)
			{
				start = false;
				Initiate.DoneFading();
				Destroy(gameObject);
			}
		}
	}
}
