/*
 * Covers the scenes reached from the board, namely LevelSelect and the dictionary, and the return
 * to a saved board, all through player commands on a fresh game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void levelSelectListsEveryLevelLocksTheUnreachedAndOpensAPick()
	{
		Player player = Play.start(3);
		string screen = player.command("levels");
		// There is one line starting with "level " for each of the 36 levels. With level 3
		// current, level 4 onward is locked, and picking level 4 returns only a refusal message.
		Assert.Equal(36, screen.Split('\n').Count(l => l.StartsWith("level ")));
		Assert.Contains("level 3 叁: open\nlevel 4 肆: locked\n", screen);
		Assert.Contains("level 36 叁拾陆: locked\n", screen);
		Assert.Contains("cell size: (378, 378)", screen);
		Assert.Equal("level 4 is locked", player.command("level 4"));
		Assert.Contains("level: 贰", player.command("level 2"));
	}

	[Fact]
	public void theDictionaryShowsElementaryAndDiscoveredCharactersAndHidesTheRest()
	{
		Player player = Play.start(4);
		Play.moves(player, "LL");
		string screen = player.command("dict");
		// The cells are the lines after the first one, up to the line starting "cell size", so
		// their count must match the dictionary's character list.
		string[] cells = screen.Split('\n').Skip(1).TakeWhile(l => !l.StartsWith("cell size")).ToArray();
		Assert.Equal(DictionaryManager.getCharacters().Count, cells.Length);
		Assert.Contains("日 rì: sun", cells);
		Assert.Contains("明 míng: 日 beside 月 / bright", cells);
		Assert.Equal(30, cells.Count(l => l == "(hidden)"));
		Assert.Contains("  c明 w   w   w  \n", player.command("back"));
	}

	[Fact]
	public void aSavedBoardIsResumedOnlyForItsOwnLevel()
	{
		Player player = Play.start(2);
		player.command("d");
		player.command("levels");
		// When opened from the board, LevelSelect shows a back button, and going back keeps the d
		// move on level 2.
		Assert.Contains("back button: shown", player.command("wait"));
		Assert.Contains("  w   c木 w   w  \n", player.command("back"));
		player.command("levels");
		player.command("level 1");
		player.command("levels");
		// After level 1 has been opened, level 2 starts over, with 木 in the first column rather
		// than where the d move left it.
		Assert.Contains("  c木 w   w   w  \n", player.command("level 2"));
	}
}
