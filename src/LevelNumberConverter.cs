/*
 * Converts level numbers below 100 into Chinese numerals.
 */
using UnityEngine;

public class LevelNumberConverter
{
	private static string[] charByDigit = {
		string.Empty, "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖"
	};
	
	public static string intToString(int levelNo)
	{
		// For example, 23 gives charByDigit[2]+"拾"+charByDigit[3], and 10 ends with the empty
		// entry 0. Values of 100 or more give an empty string.
		if(levelNo < 10)
			return digitToChar(levelNo);
		else if(levelNo < 100)
			return digitToChar(levelNo / 10) + "拾" + digitToChar(levelNo % 10);
		else 
			return string.Empty;
	}
	
	private static string digitToChar(int digit)
	{
		return charByDigit[digit];
	}
}
