/*
 * Keeps one scene-surviving instance that starts the Together TGSDK and preloads ads when it
 * wakes, and offers a static call that shows an ad only when the SDK reports one is ready.
 */
using UnityEngine;
using System.Threading;

public class Advertisement : MonoBehaviour
{
	public static Advertisement _instance;

	private Advertisement()
	{
	}

	// Use this for initialization
	private void Awake()
    {
        // The static field points at the newest Awake instance, and DontDestroyOnLoad keeps it
        // alive across scene loads.
        _instance = this;
        DontDestroyOnLoad(_instance.gameObject);
		Together.TGSDK.Initialize("YOUR_TGSDK_APP_ID");

		Together.TGSDK.PreloadAd();
	}

	void StartThread()
	{
		Thread thread = new Thread(new ThreadStart(goThread));
		thread.IsBackground = true;
		thread.Start();
	}

	void goThread()
	{
		
	}

	public static bool showAD()
	{
		// If no ad is ready for the scene, nothing is shown; the method logs and returns false.
		if(Together.TGSDK.CouldShowAd("YOUR_TGSDK_AD_SCENE_ID"))
		{
			Together.TGSDK.ShowAd("YOUR_TGSDK_AD_SCENE_ID");
			Debug.Log("Advertisement!!!!");
			return true;
		}
		Debug.Log("Failed to ads");
		return false;
	}
}
