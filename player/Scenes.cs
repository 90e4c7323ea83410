/*
 * Builds each of the four scenes by code that Runtime runs when the scene is loaded by name. The
 * builders create objects with make and makeUI, hide some of them with hidden, and link components
 * by setting their public fields, or private ones through serialize. ScreenText and Player later
 * reach these objects through the managers' fields and through FindObjectOfType, so the names and
 * links made here are what they read. register must run before any scene is loaded, as the Player
 * constructor does.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's four scenes in code, with the objects, components and linked fields that the
/// scripts expect, and registers each under the name the scripts load it by.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These names must match the ones the scripts and Player load: Player loads "StartUp" and
	/// waits for "Board".
	/// </summary>
	public static void register()
	{
		Runtime.registerScene("StartUp", buildStartUp);
		Runtime.registerScene("Board", buildBoard);
		Runtime.registerScene("LevelSelect", buildLevelSelect);
		Runtime.registerScene("Dictionary", buildDictionary);
	}

	/// <summary>
	/// Passing false to SetParent keeps the local position as made (zero), so a child starts where
	/// its parent is.
	/// </summary>
	private static GameObject make(string name, GameObject parent, params Type[] componentTypes)
	{
		GameObject gameObject = new GameObject(name, componentTypes);
		if (parent != null)
		{
			gameObject.transform.SetParent(parent.transform, false);
		}
		return gameObject;
	}

	/// <summary>
	/// Adding RectTransform to the type list makes the GameObject constructor use a RectTransform
	/// as the transform, which the cast below relies on; the constructor does not add it a second
	/// time. For example, makeUI("Hand", p, 100, 100, typeof(MoveGuild)) passes [RectTransform,
	/// MoveGuild].
	/// </summary>
	private static GameObject makeUI(string name, GameObject parent, float width, float height, params Type[] componentTypes)
	{
		Type[] types = new Type[componentTypes.Length + 1];
		types[0] = typeof(RectTransform);
		componentTypes.CopyTo(types, 1);
		GameObject gameObject = make(name, parent, types);
		((RectTransform)gameObject.transform).sizeDelta = new Vector2(width, height);
		return gameObject;
	}

	/// <summary>
	/// Returns the same object so that hiding can wrap a make call inline.
	/// </summary>
	private static GameObject hidden(GameObject gameObject)
	{
		gameObject.SetActive(false);
		return gameObject;
	}

	/// <summary>
	/// Sets a private serialized field, as Unity does from the scene file.
	/// </summary>
	private static void serialize(object target, string field, object value)
	{
		// GetField with these flags does not find private fields declared on a base class; a field
		// it cannot find gives null, and SetValue then throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	private static void buildStartUp()
	{
		make("Main Camera", null, typeof(Camera));
		make("StartUp", null, typeof(StartUp)).GetComponent<StartUp>().SleepTime = 1.5f;
		make("Advertisement", null, typeof(Advertisement));
	}

	private static void buildBoard()
	{
		// This is the only camera in the Board scene, so ScreenText's Camera.main is this object
		// and its position sets the drawn board size.
		GameObject camera = make("Main Camera", null, typeof(Camera));
		GameObject scenery = makeUI("Scenery", null, Screen.width, Screen.height);

		GameObject game = make("GameManager", null, typeof(GameManager), typeof(BackgroundManager));
		game.GetComponent<GameManager>().mainCamera = camera.GetComponent<Camera>();
		BackgroundManager background = game.GetComponent<BackgroundManager>();
		background.BgList = new List<GameObject>();
		// All eight backgrounds start hidden; ScreenText lists only those the scripts have made
		// active.
		for (int i = 1; i <= 8; i++)
		{
			background.BgList.Add(hidden(makeUI("Background " + i, scenery, Screen.width, Screen.height)));
		}
		background.TowerList = new List<GameObject>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject tower = makeUI("Tower " + i, scenery, 120, 400);
			// Towers start 700 units below their parent; ScreenText reports only their local x.
			tower.transform.localPosition = new Vector3(0, -700, 0);
			background.TowerList.Add(tower);
		}
		background.ObjList = new List<GameObject>();
		foreach (string name in new[] { "Tree", "House", "Bridge", "Bird" })
		{
			background.ObjList.Add(hidden(makeUI(name, scenery, 200, 200)));
		}
		// The ship is hidden and put in ObjList with the other scenery. Because it carries
		// ShipMove, ScreenText prints its position as well as its name.
		GameObject ship = hidden(makeUI("Ship", scenery, 240, 120, typeof(ShipMove)));
		ship.transform.localPosition = new Vector3(0, -500, 0);
		ship.GetComponent<ShipMove>().MoveTime = 8;
		ship.GetComponent<ShipMove>().IsFly = true;
		background.ObjList.Add(ship);
		// Cloud is the only BgMove in this scene, which is how ScreenText finds it.
		GameObject cloud = makeUI("Cloud", scenery, 300, 150, typeof(BgMove));
		cloud.transform.localPosition = new Vector3(0, 700, 0);
		cloud.GetComponent<BgMove>().MoveTime = 20;

		GameObject audio = make("AudioManager", null, typeof(AudioSource), typeof(AudioManager));
		AudioManager audioManager = audio.GetComponent<AudioManager>();
		// Each clip is named, so the sounds that ScreenText lists read as these names.
		audioManager.moveSoundEffects = new List<AudioClip> { new AudioClip("move1"), new AudioClip("move2"), new AudioClip("move3") };
		audioManager.undoSoundEffect = new AudioClip("undo");
		audioManager.wrongSoundEffect = new AudioClip("wrong");
		audioManager.rightSoundEffect = new AudioClip("right");
		audioManager.combineSoundEffect = new AudioClip("combine");
		// ScreenText reports the mute flag of this child's AudioSource, and Player's music and bgm
		// commands flip the two toggles below.
		audioManager.BGM = make("BGM", audio, typeof(AudioSource));
		audioManager.MusicObj = make("Music Toggle", audio, typeof(Toggle));
		audioManager.BGMObj = make("BGM Toggle", audio, typeof(Toggle));

		GameObject ui = make("BoardUIManager", null, typeof(BoardUIManager));
		BoardUIManager uiManager = ui.GetComponent<BoardUIManager>();
		uiManager.levelTitle = make("Level Title", ui, typeof(Text));
		uiManager.dictionaryButton = make("Dictionary Button", ui, typeof(Animator));
		// Both canvases start disabled, and ScreenText reports their enabled flag as shown or
		// hidden.
		uiManager.moreMenuCanvas = make("More Menu Canvas", null, typeof(Canvas));
		uiManager.moreMenuCanvas.GetComponent<Canvas>().enabled = false;
		uiManager.moreMenuBackground = make("More Menu Background", uiManager.moreMenuCanvas, typeof(Animator));
		uiManager.moreMenuPanel = make("More Menu Panel", uiManager.moreMenuCanvas, typeof(Animator));
		// The menu element is given uiManager, so that Player's close command can call
		// hideMenuCanvas on it after the exit animation.
		make("More Menu Element", uiManager.moreMenuPanel, typeof(MoreMenuElementComponent)).GetComponent<MoreMenuElementComponent>().uiManager = uiManager;
		uiManager.popCanvas = make("Pop Canvas", null, typeof(Canvas));
		uiManager.popCanvas.GetComponent<Canvas>().enabled = false;

		GuildManager guild = make("GuildManager", null, typeof(GuildManager)).GetComponent<GuildManager>();
		// Both guides are hidden top-level objects; ScreenText reports them with
		// activeInHierarchy.
		guild.MoveGuildObj = hidden(makeUI("Move Guide", null, Screen.width, 300));
		makeUI("Hand", guild.MoveGuildObj, 100, 100, typeof(MoveGuild)).GetComponent<MoveGuild>().time = 2;
		guild.CombineGuildObj = hidden(makeUI("Combine Guide", null, Screen.width, 300));
		// The discovery popup uses the same cell build as the dictionary entries, so ScreenText
		// can describe both the same way.
		guild.DictionaryObj = hidden(buildDictionaryCell("Discovery Popup"));
	}

	/// <summary>
	/// ScreenText's describe reads the sprite of the thumbnail's Image and the Text of
	/// pronounciation and explanation, so each cell needs these three children.
	/// </summary>
	private static GameObject buildDictionaryCell(string name)
	{
		GameObject cell = makeUI(name, null, 300, 300, typeof(Image), typeof(DictionaryCellController));
		DictionaryCellController controller = cell.GetComponent<DictionaryCellController>();
		controller.thumbnail = makeUI("Thumbnail", cell, 200, 200, typeof(Image));
		controller.pronounciation = makeUI("Pronounciation", cell, 300, 40, typeof(Text));
		controller.explanation = makeUI("Explanation", cell, 300, 60, typeof(Text));
		controller.disabledColor = Color.grey;
		return cell;
	}

	private static GameObject buildGrid(string name, bool isColumn, int columns)
	{
		// The grid is screen-sized; its column flag and count are private, so they are set with
		// serialize.
		GameObject content = makeUI(name, null, Screen.width, Screen.height, typeof(AutoGridLayout));
		AutoGridLayout grid = content.GetComponent<AutoGridLayout>();
		serialize(grid, "m_IsColumn", isColumn);
		serialize(grid, "m_Column", columns);
		return content;
	}

	private static void buildLevelSelect()
	{
		LevelSelectUIManager manager = make("LevelSelectUIManager", null, typeof(LevelSelectUIManager)).GetComponent<LevelSelectUIManager>();
		// Content is also the container, so cells made into either end up under the same object
		// that Player and ScreenText search.
		manager.content = buildGrid("Content", true, 2);
		manager.contentContainer = manager.content;
		// The back button has no components; only its active flag is read.
		manager.backButton = make("Back Button", null);

		// The sample cell is hidden and has no parent, so it stays out of content's searches. Its
		// lock mask starts hidden, which Player and ScreenText read as open.
		GameObject cell = hidden(makeUI("Level Cell", null, 300, 300, typeof(LevelCellController)));
		LevelCellController controller = cell.GetComponent<LevelCellController>();
		controller.levelThumbnail = makeUI("Thumbnail", cell, 300, 300, typeof(Image));
		controller.levelTitle = makeUI("Title", cell, 300, 60, typeof(Text));
		controller.selectLevelButton = makeUI("Select Button", cell, 300, 300);
		controller.lockMask = hidden(makeUI("Lock Mask", cell, 300, 300));
		manager.sampleCell = cell;
	}

	private static void buildDictionary()
	{
		DictionaryUIManager manager = make("DictionaryUIManager", null, typeof(DictionaryUIManager)).GetComponent<DictionaryUIManager>();
		// The dictionary grid has three columns; the level grid has two.
		manager.content = buildGrid("Content", true, 3);
		manager.contentContainer = manager.content;
		manager.sampleCell = hidden(buildDictionaryCell("Dictionary Cell"));
	}
}
