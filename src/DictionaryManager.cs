/*
 * Parses a comma-separated resource file, one character per line, into an ordered character list
 * and three per-character lookups: pronunciation, explanation and whether it is elementary.
 * Loading runs once, inside the static initializer of pronounciations, so the first use of any
 * static member fills all four. The getters only read these tables and throw KeyNotFoundException
 * for a character absent from the file.
 */
using System.Collections.Generic;
using UnityEngine;

public class DictionaryManager
{
	private static List<char> characters;
	private static Dictionary<char, string> explanations;
	private static Dictionary<char, bool> isElementary;
	/// <summary>
	/// loadDictionary assigns all four fields itself; this initializer then stores the same
	/// pronunciation table again.
	/// </summary>
	private static Dictionary<char, string> pronounciations = loadDictionary();

	private static Dictionary<char, string> loadDictionary()
	{
		characters = new List<char>();
		pronounciations = new Dictionary<char, string>();
		explanations = new Dictionary<char, string>();
		isElementary = new Dictionary<char, bool>();

		TextAsset dictionaryFile = ResourceManager.Load<TextAsset>("Explanations/WordExplanations");
		string[] items = dictionaryFile.text.Split('\n');
		foreach (string item in items)
		{
			string[] subs = item.Split(',');

			// Field order is flag, character, pronunciation, then two explanation parts; only the
			// first character of the flag and character fields is read.
			bool elementary = subs[0][0] == '1';
			char ch = subs[1][0];
			string pronounciation = subs[2];

			string explanation;
			// If one part is empty the other is used alone; with both present, field 4 comes
			// first, so parts "a" (field 3) and "b" (field 4) give "b\na".
			if (subs[4].Length == 0)
			{
				explanation = subs[3];
			}
			else if (subs[3].Length == 0)
			{
				explanation = subs[4];
			}
			else
			{
				explanation = subs[4] + '\n' + subs[3];
			}
			// A repeated character is appended to the list again, while its table entries are
			// overwritten by the later line.
			characters.Add(ch);
			pronounciations[ch] = pronounciation;
			explanations[ch] = explanation;
			isElementary[ch] = elementary; 
		}

		return pronounciations;
	}

	public static List<char> getCharacters()
	{
		return characters;
	}

	public static bool isElementaryChar(char ch)
	{
		return isElementary[ch];
	}

	public static string getPronounciation(char ch)
	{
		return pronounciations[ch];
	}

	public static string getExplanation(char ch)
	{
		return explanations[ch];
	}
}
