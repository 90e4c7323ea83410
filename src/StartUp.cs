using UnityEngine;

public class StartUp : MonoBehaviour 
{
	public float SleepTime;
	private float Clock;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// After SleepTime seconds, Clock stops counting. The fading check stops a fade from being
		// requested every frame.
		if (Clock > SleepTime && !Initiate.isFading())
		{
			Initiate.Fade ("Board", new Color (237.0f/255.0f, 237.0f/255.0f, 229.0f/255.0f), 1.25f);
		}
		else
		{
			Clock += Time.deltaTime;
		}
	}
}
