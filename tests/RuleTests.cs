/*
 * Checks rules that need no scene stepping: level titles written as Chinese numerals, which tile a
 * merge keeps for each move direction, and whether RandomManager's picks cover their whole range.
 */
using System.Linq;
using Xunit;

public class RuleTests
{
	[Fact]
	public void levelTitlesAreChineseNumeralsUpToNinetyNine()
	{
		Assert.Equal("壹", LevelNumberConverter.intToString(1));
		Assert.Equal("壹拾", LevelNumberConverter.intToString(10));
		Assert.Equal("叁拾陆", LevelNumberConverter.intToString(36));
		// Zero has no numeral and gives an empty string.
		Assert.Equal(string.Empty, LevelNumberConverter.intToString(0));
	}

	[Fact]
	public void theMainCharacterIsTheRightOrLowerTileWhicheverWayTheMoveGoes()
	{
		MergeRuleManager.loadRulesIfNotLoaded();
		Tile sun = Tile.createCharacterTile('日', 0, 0);
		Tile moon = Tile.createCharacterTile('月', 0, 1);
		Tile ten = Tile.createCharacterTile('十', 1, 0);
		// 月 at (0, 1) moving left onto 日 at (0, 0) gives 明 at (0, 0), and the same pair moving
		// right also gives 明. 日 moving left onto 月, or up onto 十, gives null.
		Tile leftMerge = MergeRuleManager.tryMerge(moon, sun, UserInput.Left);
		Assert.Equal(('明', 0, 0), (leftMerge.getChar(), leftMerge.row, leftMerge.col));
		Assert.Equal('明', MergeRuleManager.tryMerge(sun, moon, UserInput.Right).getChar());
		Assert.Equal('早', MergeRuleManager.tryMerge(ten, sun, UserInput.Up).getChar());
		Assert.Equal('早', MergeRuleManager.tryMerge(sun, ten, UserInput.Down).getChar());
		Assert.Null(MergeRuleManager.tryMerge(sun, moon, UserInput.Left));
		Assert.Null(MergeRuleManager.tryMerge(sun, ten, UserInput.Up));
	}

	[Fact]
	public void everyItemOfAListCanBePicked()
	{
		// With bounds 0 and 2, 300 draws must produce 0, 1 and 2. So the upper bound is expected
		// to be inclusive, unlike the whole-number Random.Range stub.
		int[] picks = Enumerable.Range(0, 300).Select(i => RandomManager.getInt(0, 2)).Distinct().OrderBy(i => i).ToArray();
		Assert.Equal(new[] { 0, 1, 2 }, picks);
	}
}
