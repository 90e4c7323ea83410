using UnityEngine;

public class RandomManager 
{
	private static System.Random rnd = new System.Random();

	/// <summary>
	/// The max argument is inclusive.
	/// </summary>
	public static int getInt(int min, int max)
	{
		return rnd.Next(min, max + 1);
	}
}
