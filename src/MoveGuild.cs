/*
 * Slides this object horizontally from a quarter screen left of centre to a quarter screen right
 * of centre, then jumps back and repeats.
 */
using UnityEngine;

public class MoveGuild : MonoBehaviour {

	float StartPosition;
	float EndPosition;
	public float time;

	Vector2 Pos;
	// Use this for initialization
	void Start ()
	{
		StartPosition = -Screen.width/4;
		EndPosition = Screen.width/4;
		this.transform.localPosition = new Vector2(StartPosition, this.transform.localPosition.y);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The speed is distance divided by time per second. For a width of 800 and a time of 2,
		// the object moves from -200 to 200 at 200 units/s.
		this.transform.localPosition = new Vector2(this.transform.localPosition.x + (EndPosition - StartPosition)/time * Time.deltaTime, this.transform.localPosition.y);
		if(this.transform.localPosition.x > EndPosition)
		{
			this.transform.localPosition = new Vector2(StartPosition, this.transform.localPosition.y);
		}
	}
}
