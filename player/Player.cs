/*
 * Drives the game one command at a time: the constructor registers the built scenes and loads
 * StartUp, start steps frames until Board is up, and command turns a line into input or a direct
 * call on the scene's managers. carryOut looks those managers up again with FindObjectOfType for
 * every command, so which commands fit depends on which scene's objects are active. A rejected
 * command returns its problem at once, with no frames run. Keys and touches go through the shared
 * Input lists and are cleared right after the frames that read them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: runs frames at 60 a second and turns each typed command into the key,
/// swipe or button press it stands for, then runs about two seconds and draws the screen as text.
/// </summary>
public class Player
{
	/// <summary>
	/// The length of one Runtime.step, so 60 steps make one second of game time.
	/// </summary>
	public const float frameTime = 1f / 60;

	public Player()
	{
		Scenes.register();
		Runtime.loadScene("StartUp");
	}

	/// <summary>
	/// Runs until StartUp has faded into Board and the fade is over.
	/// </summary>
	public string start()
	{
		// Capped at 600 steps, which is ten seconds, so a fade that never ends still returns a
		// screen.
		for (int i = 0; i < 600 && (Runtime.sceneName != "Board" || Initiate.isFading()); i++)
		{
			Runtime.step(frameTime);
		}
		return ScreenText.render();
	}

	public void frames(float seconds)
	{
		// Rounds to a whole number of steps: 2 seconds gives 2 / (1/60) = 120 steps.
		for (int i = 0; i < Math.Round(seconds / frameTime); i++)
		{
			Runtime.step(frameTime);
		}
	}

	public string command(string line)
	{
		// RemoveEmptyEntries makes "  swipe   left " give exactly the two words "swipe" and
		// "left".
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return string.Empty;
		}
		string problem = carryOut(words);
		if (problem != null)
		{
			return problem;
		}
		// These frames run after any steps the command took itself: wait gives 60 frames, every
		// other command 120.
		frames(words[0] == "wait" ? 1 : 2);
		return ScreenText.render();
	}

	/// <summary>
	/// Returns what is wrong with the command, or null once it is carried out.
	/// </summary>
	private string carryOut(string[] words)
	{
		string scene = Runtime.sceneName;
		// Built once here because most cases below reject a command given in the wrong scene with
		// this same text.
		string misfit = string.Format("'{0}' does not fit the {1} scene", words[0], scene);
		GameManager game = UnityEngine.Object.FindObjectOfType<GameManager>();
		BoardUIManager ui = UnityEngine.Object.FindObjectOfType<BoardUIManager>();
		AudioManager audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
		LevelSelectUIManager levels = UnityEngine.Object.FindObjectOfType<LevelSelectUIManager>();
		DictionaryUIManager dictionary = UnityEngine.Object.FindObjectOfType<DictionaryUIManager>();
		// The Board scene is recognised by its GameManager being found at all.
		bool board = game != null;
		switch (words[0])
		{
			case "w":
			case "a":
			case "s":
			case "d":
				if (!board || words.Length > 1)
				{
					return misfit;
				}
				// "w" becomes "W", which Enum.Parse turns into KeyCode.W. The key is held for
				// exactly one frame and then released, so it reads as a single press.
				Input.heldKeys.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[0].ToUpperInvariant()));
				Runtime.step(frameTime);
				Input.heldKeys.Clear();
				return null;
			case "swipe":
				// A missing or unknown direction gives the zero vector, which the check below
				// rejects.
				Vector2 direction = words.Length < 2 ? new Vector2(0, 0) : words[1] switch
				{
					"left" => new Vector2(-1, 0),
					"right" => new Vector2(1, 0),
					"up" => new Vector2(0, 1),
					"down" => new Vector2(0, -1),
					_ => new Vector2(0, 0)
				};
				if (!board || (direction.x == 0 && direction.y == 0))
				{
					return board ? "swipe takes left, right, up or down" : misfit;
				}
				// Integer division, so with the default 1080 by 1920 screen the middle is (540,
				// 960).
				Vector2 middle = new Vector2(Screen.width / 2, Screen.height / 2);
				Input.touches.Add(new Touch { phase = TouchPhase.Began, position = middle });
				Runtime.step(frameTime);
				// The finger moves a quarter of the screen width on both axes: "left" goes from
				// (540, 960) to (270, 960), "up" to (540, 1230).
				Input.touches[0] = new Touch { phase = TouchPhase.Moved, position = new Vector2(middle.x + direction.x * Screen.width / 4, middle.y + direction.y * Screen.width / 4) };
				Runtime.step(frameTime);
				Input.touches.Clear();
				return null;
			case "undo":
			case "yes":
			case "no":
			case "restart":
			case "levels":
			case "dict":
				if (!board)
				{
					return misfit;
				}
				// Each word picks a GameManager method to call as its button would; "dict" is the
				// only word left for the default arm.
				Action press = words[0] switch
				{
					"undo" => game.undoHandler,
					"yes" => game.PopCanvasYes,
					"no" => game.PopCanvasNo,
					"restart" => game.restart,
					"levels" => () => game.jumpToLevelSelectScene(true),
					_ => game.jumpToDictionaryScene
				};
				press();
				return null;
			case "menu":
				if (!board)
				{
					return misfit;
				}
				ui.showMenu();
				return null;
			case "close":
				if (!board)
				{
					return misfit;
				}
				ui.hideMenu();
				// The loop always steps at least once, because the trigger set by hideMenu only
				// leaves Idle on the next frame; it then waits for the panel to come back to Idle,
				// for at most 600 steps.
				Animator panel = ui.moreMenuPanel.GetComponent<Animator>();
				// The exit animation's end calls hideMenuCanvas, as its animation event does.
				for (int i = 0; i < 600 && (i == 0 || !panel.GetCurrentAnimatorStateInfo(0).IsName("Idle")); i++)
				{
					Runtime.step(frameTime);
				}
				UnityEngine.Object.FindObjectOfType<MoreMenuElementComponent>().hideMenuCanvas();
				return null;
			case "music":
			case "bgm":
				if (!board)
				{
					return misfit;
				}
				// Flips the toggle first and then calls the matching AudioManager method, as
				// clicking the toggle would.
				Toggle toggle = (words[0] == "music" ? audio.MusicObj : audio.BGMObj).GetComponent<Toggle>();
				toggle.isOn = !toggle.isOn;
				if (words[0] == "music")
				{
					audio.ChangeMusic();
				}
				else
				{
					audio.ChangeBGM();
				}
				return null;
			case "level":
				int levelNo;
				// An active LevelSelectUIManager means the LevelSelect scene is showing.
				if (levels == null || words.Length < 2 || !int.TryParse(words[1], out levelNo))
				{
					return levels == null ? misfit : "level takes a number";
				}
				// Only active cells under content are searched, so the hidden sample cell is never
				// matched.
				LevelCellController cell = levels.content.GetComponentsInChildren<LevelCellController>().FirstOrDefault(c => c.levelNo == levelNo);
				if (cell == null || cell.lockMask.activeSelf)
				{
					return cell == null ? "there is no level " + levelNo : "level " + levelNo + " is locked";
				}
				cell.jumpToLevel();
				return null;
			case "back":
				// The Dictionary scene is checked first; there, back always returns to the level.
				if (dictionary != null)
				{
					dictionary.returnToLevel();
					return null;
				}
				if (levels == null || !levels.backButton.activeSelf)
				{
					return levels == null ? misfit : "there is no back button";
				}
				levels.returnToLevel();
				return null;
			case "wait":
				return null;
			case "quit":
				// Writes the prefs file now; Program stops reading input after this command.
				PlayerPrefs.Save();
				return null;
			default:
				return "unknown command: " + words[0];
		}
	}
}
