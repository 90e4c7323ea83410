/*
 * Holds two merge tables, one for horizontal and one for vertical moves, each mapping a main
 * character and a second character to the character they merge into. loadRulesIfNotLoaded must run
 * before tryMerge. tryMerge picks the table and the roles of the two tiles from the move
 * direction, then returns a new Character tile at the target's cell, or null when no rule matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MergeRuleManager 
{
	private static Dictionary<char, Dictionary<char, char>> mergeCandidatesUp = null;
	private static Dictionary<char, Dictionary<char, char>> mergeCandidatesLeft = null;

	public MergeRuleManager() { }

	private static Dictionary<char, Dictionary<char, char>> readMergeRuleFromFile(string filePath)
	{
		Dictionary<char, Dictionary<char, char>> mergeRule = new Dictionary<char, Dictionary<char, char>>();

		TextAsset rulesFile = ResourceManager.Load<TextAsset>(filePath);
		string[] mergeRules = rulesFile.text.Split('\n');

		foreach (string mergeRuleStr in mergeRules)
		{
			Dictionary<char, char> subMergeRule = new Dictionary<char, char>();
			string[] subs = mergeRuleStr.Split(' ');
			// Each line is a main character followed by space-separated tokens; in a token the
			// first character is the partner, the second is skipped and the third is the result. A
			// repeated main character, or a repeated partner within a line, makes Add throw
			// ArgumentException.
			char mainCh = subs[0][0];
			for (int i = 1; i < subs.Length; i++)
			{
				string sub = subs[i];
				subMergeRule.Add(sub[0], sub[2]);
			}
			mergeRule.Add(mainCh, subMergeRule);
		}

		return mergeRule;
	}

	public static void loadRulesIfNotLoaded()
	{
		if (mergeCandidatesLeft == null)
		{
			mergeCandidatesLeft = readMergeRuleFromFile("Rules/MergeCandidatesLeft");
		}
		
		if (mergeCandidatesUp == null)
		{
			mergeCandidatesUp = readMergeRuleFromFile("Rules/MergeCandidatesUp");
		}
	}

	public static Tile tryMerge(Tile currentTile, Tile targetTile, UserInput direction)
	{
		Dictionary<char, Dictionary<char, char>> mergeCandidatesDict = null;
		char mainCh = ' ';
		char subCh = ' ';

		// Right and Down swap the roles used by Left and Up. So, when the target is the neighbour
		// in the move direction, the same two tiles look up the same rule whichever of them moves
		// toward the other along that axis.
		switch (direction)
		{
			case UserInput.Left:
				mainCh = currentTile.getChar();
				subCh = targetTile.getChar();
				mergeCandidatesDict = mergeCandidatesLeft;
				break;
			case UserInput.Right:
				mainCh = targetTile.getChar();
				subCh = currentTile.getChar();
				mergeCandidatesDict = mergeCandidatesLeft;
				break;
			case UserInput.Up:
				mainCh = currentTile.getChar();
				subCh = targetTile.getChar();
				mergeCandidatesDict = mergeCandidatesUp;
				break;
			case UserInput.Down:
				mainCh = targetTile.getChar();
				subCh = currentTile.getChar();
				mergeCandidatesDict = mergeCandidatesUp;
				break;
			default:
				break;
		}

		Dictionary<char, char> subDict = null;
		if (!mergeCandidatesDict.TryGetValue(mainCh, out subDict))
		{
			return null;
		}

		char resultCh = ' ';
		if (!subDict.TryGetValue(subCh, out resultCh))
		{
			return null;
		}

		return Tile.createCharacterTile(resultCh, targetTile.row, targetTile.col);
	}
}
