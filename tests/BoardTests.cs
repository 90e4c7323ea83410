/*
 * Plays the board scene end to end with the Play helpers. Each test starts a fresh game on a
 * level, drives it with text commands, move letters, or keys held for a single frame, and then
 * checks the text screen or the objects' state. Play.moves turns U, D, L and R into the commands
 * w, s, a and d, so "DL" sends s and then a.
 */
using UnityEngine;
using Xunit;

public class BoardTests
{
	[Fact]
	public void startUpWaitsThenFadesIntoTheBoard()
	{
		Player player = Play.fresh();
		// After one frame the game is still in StartUp. Once player.start() has returned a screen
		// from the Board scene, no Fader is left.
		player.frames(1);
		Assert.Equal("StartUp", Runtime.sceneName);
		Assert.Contains("scene: Board", player.start());
		Assert.Null(Object.FindObjectOfType<Fader>());
	}

	[Fact]
	public void boardDrawsTheCurrentLevel()
	{
		string screen = Play.start(4).command("wait");
		Assert.Contains("level: 肆", screen);
		// The three rows must appear one after another in the screen text, so this checks the
		// layout of level 4 row by row, not just which characters are present.
		Assert.Contains("  c日 w   c月 w  \n  w   w   w   w  \n  w   w   w   e明\n", screen);
	}

	[Fact]
	public void keysAndSwipesMoveEachTileOneCell()
	{
		Player player = Play.start();
		Assert.Contains("w   c日 e日", player.command("d"));
		string screen = player.command("swipe up");
		// The swipe moves the tile that the d key had already moved, so the top two rows change
		// together.
		Assert.Contains("w   c日 w  \n  w   w   e日", screen);
		Assert.Contains("sounds: move", screen);
	}

	[Fact]
	public void aPairWithNoRuleIsStuckAndCommitsNoUndoSnapshot()
	{
		Play.start(5);
		// tile(3, 1, 2) finds the tile at world position (2, 2, 0). That is column 2, with row 1
		// counted down from a board height of 3.
		Animator lower = Play.tile(3, 1, 2).GetComponent<Animator>();
		// W is held for exactly one Runtime.step and then released, so one up move is sent and the
		// Stuck state, the single wrong sound and the empty history are checked right after that
		// frame.
		Input.heldKeys.Add(KeyCode.W);
		Runtime.step(Player.frameTime);
		Input.heldKeys.Clear();
		Assert.True(lower.GetCurrentAnimatorStateInfo(0).IsName("Stuck"));
		Assert.Equal(new[] { "wrong" }, AudioSource.played);
		Assert.False(HistoryManager.hasHistory());
	}

	[Fact]
	public void twoCharactersMergeByTheRowAndTheColumnTable()
	{
		Player player = Play.start(4);
		player.command("a");
		// A second left move is held for one frame and one more frame is stepped before the
		// dictionary button's Shake state is checked. The board text is read only after a wait
		// command.
		Input.heldKeys.Add(KeyCode.A);
		Runtime.step(Player.frameTime);
		Input.heldKeys.Clear();
		Runtime.step(Player.frameTime);
		Assert.True(GameObject.FindObjectOfType<BoardUIManager>().dictionaryButton.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Shake"));
		string screen = player.command("wait");
		Assert.Contains("  c明 w   w   w  \n", screen);
		Assert.Contains("discovered: 明 míng: 日 beside 月 / bright", screen);
		Assert.Contains("combine", screen);
		Assert.True(ProgressManager.isCharDiscovered('明'));

		// On level 8, DDLULUU sends s, s, a, w, a, w, w.
		Assert.Contains("  c早 e早 w   w  \n", Play.moves(Play.start(8), "DDLULUU"));
	}

	[Fact]
	public void aSlotFilledTurnsFulfilledOrDisappearsAndRevealsScenery()
	{
		string screen = Play.moves(Play.start(3), "D");
		Assert.Contains("  e火 w   w   f山\n", screen);
		Assert.Contains("sounds: right", screen);
		Assert.DoesNotContain("scenery shown: \n", screen);

		// On level 18, DLRUD sends s, a, d, w, s.
		Assert.Contains("  e吕 w   w   c口 w  \n", Play.moves(Play.start(18), "DLRUD"));
	}

	[Fact]
	public void aWonLevelOpensTheNextAndTheLastOpensLevelSelectWithoutBack()
	{
		// Two right moves win level 1, which makes level 2 the highest visible level.
		Assert.Contains("level: 贰", Play.moves(Play.start(), "RR"));
		Assert.Equal(2, ProgressManager.getMaxVisibleLevelNo());

		// Level 36 is the last level, so winning it opens LevelSelect with the back button hidden.
		string screen = Play.moves(Play.start(36), "DLLLDLDLLRRR");
		Assert.Contains("scene: LevelSelect", screen);
		Assert.Contains("back button: hidden", screen);
	}

	[Fact]
	public void undoIsLockedUntilAnAdIsShownThenRestoresTheLastMove()
	{
		Player player = Play.start();
		player.command("d");
		Assert.Contains("undo popup: shown", player.command("undo"));
		Assert.Contains("undo popup: hidden", player.command("no"));
		// Answering no leaves undo locked, so undo is pressed again and accepted with yes. Only
		// the undo after that brings back the row from before the d move.
		player.command("undo");
		Assert.Contains("undo popup: hidden", player.command("yes"));
		string screen = player.command("undo");
		Assert.Contains("  c日 w   e日\n", screen);
		Assert.Contains("sounds: undo", screen);
	}

	[Fact]
	public void anUndoAfterAStuckMoveRestoresTheBoardBeforeTheLastMove()
	{
		Player player = Play.start(8);
		player.command("undo");
		player.command("yes");
		// Undo is unlocked first. The board then takes s, a, an undo and s, and the final undo
		// must show 日, 早 and 十 in that row.
		Play.moves(player, "DL");
		player.command("undo");
		Play.moves(player, "D");
		Assert.Contains("  c日 e早 c十 w  \n", player.command("undo"));
	}

	[Fact]
	public void anUndoAfterFillingARemovingSlotStillLetsTheLevelBeWon()
	{
		Player player = Play.start(18);
		// On level 18, DLRUDL is followed by one unlocked undo. After that, LDLL must still win
		// and open level 19 (壹拾玖).
		Play.moves(player, "DLRUDL");
		player.command("undo");
		player.command("yes");
		player.command("undo");
		Assert.Contains("level: 壹拾玖", Play.moves(player, "LDLL"));
	}

	[Fact]
	public void restartReloadsTheLevel()
	{
		Player player = Play.start();
		player.command("d");
		Assert.Contains("  c日 w   e日\n", player.command("restart"));
		Assert.False(HistoryManager.hasHistory());
	}

	[Fact]
	public void theMoreMenuOpensAndCloses()
	{
		Player player = Play.start();
		Assert.Contains("more menu: shown", player.command("menu"));
		Assert.Contains("more menu: hidden", player.command("close"));
	}

	[Fact]
	public void soundTogglesGateEffectsMuteMusicAndAreKept()
	{
		Player player = Play.start();
		player.command("music");
		// With music toggled off, a move lists no sounds. The bgm command mutes the music, both
		// settings survive a restart, and the test reads MusicOn with a default of 1, so a 0 means
		// it was stored.
		Assert.Contains("sounds: \n", player.command("d"));
		Assert.Contains("bgm: muted", player.command("bgm"));
		Assert.Contains("music: off, bgm: muted", player.command("restart"));
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn", 1));
	}

	[Fact]
	public void theMoveGuideShowsOnLevelOneAndTheCombineGuideOnLevelFour()
	{
		Assert.Contains("move guide: shown, combine guide: hidden", Play.start().command("wait"));
		Assert.Contains("move guide: hidden, combine guide: shown", Play.start(4).command("wait"));
	}

	[Fact]
	public void sceneryShowsTheLevelsBackgroundPlacesTowersAndScrollsTheCloud()
	{
		Player player = Play.start(7);
		string screen = player.command("wait");
		Assert.Contains("background: Background 2\n", screen);
		// Every tower's local x must lie between -540 and 540 inclusive.
		Assert.All(GameObject.FindObjectOfType<BackgroundManager>().TowerList, t => Assert.InRange(t.transform.localPosition.x, -540, 540));
		// Two waits in a row must give different cloud lines, so the cloud has moved between them.
		Assert.NotEqual(cloud(screen), cloud(player.command("wait")));
	}

	/// <summary>
	/// Returns the screen line that begins at "cloud x:". If a screen lacks it, IndexOf gives -1
	/// and Substring throws.
	/// </summary>
	private static string cloud(string screen)
	{
		return screen.Substring(screen.IndexOf("cloud x:")).Split('\n')[0];
	}
}
