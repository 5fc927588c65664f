/*
 * Registers the three scene builders in build order, so index 0, which Program loads first, is
 * Splash. Each builder creates objects through the small helpers and stores them in the game
 * scripts' public fields. Host.Load runs a builder with message sending held back, so every field
 * is wired before any Awake or OnEnable arrives. Templates passed through Host.Prefab leave the
 * scene and only come back as copies made by Instantiate.
 */
using UnityEngine;

/// <summary>
/// The host's part of the three scenes: registers them in build order and builds each one's objects in
/// code, wired as the engine's scene files would wire them. Each object is named after the script
/// field that holds it.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Index i must match the order of the AddScene calls, because Program prints
	/// Names[Application.loadedLevel] and LoadLevel by name looks the index up among these names.
	/// </summary>
	public static readonly string[] Names = { "Splash", "Menu", "GamePanel" };

	public static void Register ()
	{
		Host.AddScene (Names [0], Splash);
		Host.AddScene (Names [1], Menu);
		Host.AddScene (Names [2], GamePanel);
	}

	/// <summary>
	/// The parent is set before localPosition because the parent setter keeps the world position.
	/// In this order x, y and z are offsets from the parent: a button at (-300, 430) under a screen
	/// at (0, 0) ends up at world (-300, 430). In the other order they would be taken as world
	/// coordinates.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	/// <summary>
	/// The tk2dSprite is what makes Program's look command list the object; objects from Make alone
	/// are skipped.
	/// </summary>
	static GameObject Sprite (string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Make (name, parent, x, y, z);
		go.AddComponent<tk2dSprite> ();
		return go;
	}

	/// <summary>
	/// A sprite with a tk2dUIItem, which the click command finds by this name.
	/// </summary>
	static tk2dUIItem Button (string name, Transform parent, float x, float y)
	{
		return Sprite (name, parent, x, y).AddComponent<tk2dUIItem> ();
	}

	static tk2dTextMesh Text (string name, Transform parent, float x, float y)
	{
		return Make (name, parent, x, y).AddComponent<tk2dTextMesh> ();
	}

	/// <summary>
	/// The order of names gives the sprite ids: look prints spriteNames[spriteId].
	/// </summary>
	static tk2dSpriteCollection Collection (params string[] names)
	{
		return new tk2dSpriteCollection { spriteCollection = new tk2dSpriteCollectionData { spriteNames = names } };
	}

	/// <summary>
	/// Length is in seconds; the AudioSource stub counts a source as playing until this length has
	/// passed in real time.
	/// </summary>
	static AudioClip Clip (string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	static void Camera ()
	{
		// At z -100, in front of everything else. Look measures from the camera position, so world
		// (0, 0) is reported as pixel (384, 512), the screen centre.
		GameObject camera = Make ("Main Camera", null, 0, 0, -100);
		// Unity's Camera.main looks up the MainCamera tag.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
	}

	/// <summary>
	/// The camera, the bg sprite that fills the screen, the sound manager and the UI audio source.
	/// </summary>
	static void Stage ()
	{
		Camera ();
		// Centred at the origin with the full 768 by 1024 screen size, so it covers the whole
		// view.
		Sprite ("bg").AddComponent<Renderer> ().size = new Vector3 (Host.Width, Host.Height, 0);
		GameObject go = Make ("SoundManager");
		AudioSource music = go.AddComponent<AudioSource> ();
		SoundManager sound = go.AddComponent<SoundManager> ();
		sound.bgMusic = music;
		// The music source and bgMusicClip share one 60 s clip.
		music.clip = sound.bgMusicClip = Clip ("bgMusic", 60);
		sound.levelClearClip = Clip ("levelClear", 3);
		sound.levelFailedClip = Clip ("levelFailed", 3);
		sound.spreadShorterWithClick = Clip ("spreadShorterWithClick", 1);
		sound.spreadShorterWithOutClick = Clip ("spreadShorterWithOutClick", 1);
		Make ("tk2dUIAudioManager").AddComponent<AudioSource> ();
	}

	static void Splash ()
	{
		// Splash gets only a camera, without the Stage objects.
		Camera ();
		FadeIN fade = Make ("FadeIN").AddComponent<FadeIN> ();
		fade._myTexture = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			fade._myTexture [i] = Sprite ("_myTexture" + i);
			// Only the first texture starts opaque; the other two start at alpha 0, which look
			// reports as "alpha 0.00".
			fade._myTexture [i].GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, i == 0 ? 1 : 0);
		}
	}

	/// <summary>
	/// Returns the object and also gives its tk2dUIItem through the out parameter, because Menu
	/// keeps both. The Animation records the last clip it was told to play.
	/// </summary>
	static GameObject MainButton (string name, float y, out tk2dUIItem item)
	{
		item = Button (name, null, 0, y);
		item.gameObject.AddComponent<Animation> ();
		return item.gameObject;
	}

	static void Menu ()
	{
		Stage ();
		Menu menu = Make ("Menu").AddComponent<Menu> ();
		// The four main buttons sit at x 0 in steps of 120, from y 150 down to -210.
		menu.play = MainButton ("play", 150, out menu.playButton);
		menu.seting = MainButton ("seting", 30, out menu.settingButton);
		menu.help = MainButton ("help", -90, out menu.helpButton);
		menu.aboutus = MainButton ("aboutus", -210, out menu.aboutUsButton);

		menu.aboutUs = Sprite ("aboutUs");
		menu.aboutusBackButton = Button ("aboutusBackButton", menu.aboutUs.transform, -300, 430);

		menu.helpSc = Sprite ("helpSc");
		menu.scrollText = Sprite ("scrollText", menu.helpSc.transform).transform;
		// x 340 puts the thumb near the right edge of the 768-wide screen, because it is an offset
		// from helpSc at the origin.
		menu.thumbButton = Sprite ("thumbButton", menu.helpSc.transform, 340, 3.5f).transform;

		menu.setting = Sprite ("setting");
		Seeting seeting = menu.setting.AddComponent<Seeting> ();
		seeting.backButton = menu.setingBackButton = Button ("setingBackButton", menu.setting.transform, -300, 430);
		seeting.musicOff = Button ("musicOff", menu.setting.transform, -100, 100);
		seeting.musicOn = Button ("musicOn", menu.setting.transform, 100, 100);
		seeting.sfxOff = Button ("sfxOff", menu.setting.transform, -100, -50);
		seeting.sfxOn = Button ("sfxOn", menu.setting.transform, 100, -50);
		// Each on and off button draws from this collection, so a sprite id of 0 to 3 maps to
		// these names in this order.
		seeting.spcollection = Collection ("off button grey", "on button green", "off button green", "on button grey");
		foreach (tk2dUIItem button in new[] { seeting.musicOff, seeting.musicOn, seeting.sfxOff, seeting.sfxOn })
			button.GetComponent<tk2dSprite> ().collection = seeting.spcollection.spriteCollection;

		menu.selectLevel = Make ("selectLevel");
		LoadLevel loadLevel = menu.selectLevel.AddComponent<LoadLevel> ();
		// A template for level buttons: the root sprite with a tk2dUIItem, a face child holding
		// Lock and Text. Prefab takes the whole hierarchy out of the scene. A copy appends
		// "(Clone)" only to the root's name, so the children keep these names.
		GameObject levelButton = Sprite ("levelButton");
		levelButton.AddComponent<tk2dUIItem> ();
		GameObject face = Make ("face", levelButton.transform);
		Sprite ("Lock", face.transform);
		Text ("Text", face.transform, 0, 0);
		loadLevel.levelSelectData = new LevelSelectData {
			levelsRoot = Make ("levelsRoot", menu.selectLevel.transform),
			levelButtonPrefab = Host.Prefab (levelButton),
			backItem = menu.selectLevelBackButton = Button ("selectLevelBackButton", menu.selectLevel.transform, -300, 430)
		};
		loadLevel.levelSelectionPageIndicatior = new GameObject[5];
		// Five indicators 60 apart, at x -120 to 120.
		for (int i = 0; i < 5; i++)
			loadLevel.levelSelectionPageIndicatior [i] = Sprite ("levelSelectionPageIndicatior" + i, menu.selectLevel.transform, -120 + 60 * i, -450);
		// Starts over the first indicator; z -1 puts it in front.
		loadLevel.levelSelectionPageHover = Sprite ("levelSelectionPageHover", menu.selectLevel.transform, -120, -450, -1);

		menu.QuitScreen = Sprite ("QuitScreen");
		menu.QuitYesButton = Button ("QuitYesButton", menu.QuitScreen.transform, -100, -50);
		menu.QuitNoButton = Button ("QuitNoButton", menu.QuitScreen.transform, 100, -50);

		// Hidden only once all their children are built. The builder runs while messages are held
		// back, so these calls send nothing. Find and look skip these screens and everything under
		// them until they are activated.
		foreach (GameObject screen in new[] { menu.aboutUs, menu.helpSc, menu.setting, menu.selectLevel, menu.QuitScreen })
			screen.SetActive (false);
	}

	/// <summary>
	/// A grid tile: its tag, a collider a little smaller than a cell and a Distroythis, and for the
	/// butterflies an animator that plays on its own.
	/// </summary>
	static GameObject Tile (string tag, GameObject butterfly, bool animated)
	{
		// The object is named after its tag. Its collider is 130 square, and Distroythis keeps a
		// reference to the butterfly template.
		GameObject tile = Sprite (tag);
		tile.tag = tag;
		tile.AddComponent<BoxCollider> ().size = new Vector3 (130, 130, 10);
		tile.AddComponent<Distroythis> ().butterfly = butterfly;
		if (animated) {
			tile.AddComponent<tk2dSpriteAnimator> ();
			tile.AddComponent<PlayThereOwnAnimation> ();
		}
		return Host.Prefab (tile);
	}

	static GameObject Panel (string name, float x, float y)
	{
		// z -8.15 puts panels in front of the board.
		return Sprite (name, null, x, y, -8.15f);
	}

	static void GamePanel ()
	{
		Stage ();
		LoadGrid grid = Make ("LoadGrid").AddComponent<LoadGrid> ();
		grid.levelText = Text ("levelText", null, -250, 470);
		grid.touchText = Text ("touchText", null, 250, 470);
		grid.back_Button = Button ("back_Button", null, -330, 470);
		grid.restart_Button = Button ("restart_Button", null, 330, 470);
		// y 1100 is beyond the 512 half height, so the panel starts off screen at pixel y 1612.
		// levelfailed sits just as far below, and gameOver at x 800 is beyond the 384 half width.
		grid.levelCompleted = Panel ("levelCompleted", 0, 1100);
		grid.levelCompleteSelectLevel_Button = Button ("levelCompleteSelectLevel_Button", grid.levelCompleted.transform, -120, -100);
		grid.levelCompleteNextLevel_Button = Button ("levelCompleteNextLevel_Button", grid.levelCompleted.transform, 120, -100);
		grid.levelfailed = Panel ("levelfailed", 0, -1100);
		grid.levelFailedSelectlevel_Button = Button ("levelFailedSelectlevel_Button", grid.levelfailed.transform, -120, -100);
		grid.levelFailedTryAgain_Button = Button ("levelFailedTryAgain_Button", grid.levelfailed.transform, 120, -100);
		grid.gameOver = Panel ("gameOver", 800, 0);
		grid.yay_Button = Button ("yay_Button", grid.gameOver.transform, 0, -100);
		grid.quitLevel = Panel ("quitLevel", 0, 0);
		grid.quitYes_Button = Button ("quitYes_Button", grid.quitLevel.transform, -120, -100);
		grid.quitNo_Button = Button ("quitNo_Button", grid.quitLevel.transform, 120, -100);
		grid.restartLevel = Panel ("restartLevel", 0, 0);
		grid.restratYes_Button = Button ("restratYes_Button", grid.restartLevel.transform, -120, -100);
		grid.restartNo_Button = Button ("restartNo_Button", grid.restartLevel.transform, 120, -100);
		// Unlike the other panels, these two start centred, so they are hidden instead of placed
		// off screen.
		grid.quitLevel.SetActive (false);
		grid.restartLevel.SetActive (false);
		grid.bubbleEffect = Sprite ("bubbleEffect");
		grid.helpText = Sprite ("helpText", null, 0, -470);
		grid.helpIndicator = Sprite ("helpIndicator", null, 0, -400);
		grid.helpSpriteCollection = Collection ("leaf", "bud", "flower", "butterfly");
		grid.helpText.GetComponent<tk2dSprite> ().collection = grid.helpSpriteCollection.spriteCollection;

		GameObject butterfly = Sprite ("butterfly");
		butterfly.tag = "butterfly";
		// A 40-square collider, much smaller than a tile's 130.
		butterfly.AddComponent<BoxCollider> ().size = new Vector3 (40, 40, 10);
		butterfly.AddComponent<AudioSource> ();
		butterfly.AddComponent<tk2dSpriteAnimator> ();
		butterfly.AddComponent<Butterfly3Animation> ();
		grid.butterfly = Host.Prefab (butterfly);
		// Entry 0 is a bare object with no sprite. Entries 4 and 6 are two separate templates that
		// share the butterfly1 name and tag. Entry 7 is a plain sprite with no tag or collider.
		grid.tilesArray = new[] {
			Host.Prefab (Make ("empty")),
			Tile ("leaf", butterfly, false),
			Tile ("bud", butterfly, false),
			Tile ("flower", butterfly, false),
			Tile ("butterfly1", butterfly, true),
			Tile ("butterfly2", butterfly, true),
			Tile ("butterfly1", butterfly, true),
			Host.Prefab (Sprite ("flown"))
		};
	}
}
