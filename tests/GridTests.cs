/*
 * Drives the game scene through the Game helpers: the grid layout, moves, bursts, the win, fail
 * and pause panels, sound and animation timing. Each test starts a fresh engine with Game.Start,
 * then advances it with taps, clicks, Host.Frame and Host.Wait. It reads results back through
 * raycast tags, named objects and LoadGrid's static fields. Those statics outlive a scene, and
 * Game.Restart resets only some of them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GridTests
{
	static string Moves ()
	{
		// The remaining moves as the touchText mesh shows them, so checks compare strings such as
		// "7".
		return Game.Get<tk2dTextMesh> ("touchText").text;
	}

	/// <summary>
	/// Whether the panel has slid in: each frame's new move starts from where the last one got to.
	/// </summary>
	static bool Shown (string panel)
	{
		// Within one unit of y = 0 counts as in place, so a move that is still a fraction short
		// passes.
		return System.Math.Abs (GameObject.Find (panel).transform.position.y) < 1;
	}

	[Fact]
	public void LevelOneLaysItsTilesAndATapGrowsALeafForAMove ()
	{
		Game.Start (2, 0);
		// Maps each ReadMyData.tiles value to the tag a tap should find: 0 and 7 are empty cells,
		// and 4 and 6 are both butterfly1. Cell i is row i / 5, column i % 5, so thirty cells make
		// six rows of five; i = 16 is row 3, column 1.
		string[] tags = { "none", "leaf", "bud", "flower", "butterfly1", "butterfly2", "butterfly1", "none" };
		for (int i = 0; i < 30; i++)
			Assert.Equal (tags [ReadMyData.tiles [i]], Game.TagAt (i / 5, i % 5));
		// One cloned object per cell is expected after the layout.
		Assert.Equal (30, System.Array.FindAll (Object.FindObjectsOfType (typeof(GameObject)) as GameObject[], go => go.name.EndsWith ("(Clone)")).Length);
		Assert.Equal ("1", Game.Get<tk2dTextMesh> ("levelText").text);
		Assert.Equal ("7", Moves ());

		tk2dSprite help = Game.Get<tk2dSprite> ("helpText");
		tk2dSpriteCollectionData sprites = Game.Get<LoadGrid> ("LoadGrid").helpSpriteCollection.spriteCollection;
		// Pixel (3, 1) is (76.9 + 153.6, 829.44 - 3 × 150.7264) = (230.5, 377.2608). A tap on the
		// leaf there should grow it, cost a move and switch the help sprite to the new stage.
		Game.Tap (Game.Pixel (3, 1));
		Assert.Equal ("bud", Game.TagAt (3, 1));
		Assert.Equal ("6", Moves ());
		Assert.Equal (sprites.GetSpriteIdByName ("bud"), help.spriteId);
		// Two more taps go bud, flower, butterfly1; the help sprite for that stage is named
		// "butterfly", not after the tag.
		Game.Tap (Game.Pixel (3, 1));
		Game.Tap (Game.Pixel (3, 1));
		Assert.Equal ("butterfly1", Game.TagAt (3, 1));
		Assert.Equal (sprites.GetSpriteIdByName ("butterfly"), help.spriteId);
		// Three growing taps left 4 moves, and this tap on the butterfly1 is expected to leave
		// them at 4.
		Game.Tap (Game.Pixel (3, 1));
		Assert.Equal ("4", Moves ());
	}

	[Fact]
	public void ABurstSendsFourButterfliesThatGrowTilesAndSetOffChains ()
	{
		Game.Start (2, 1);
		// A rigidbody with gravity off stays on a butterfly1 tile, so Physics.Simulate pairs the
		// two colliders and sends OnTriggerEnter to both during the wait. The stray is destroyed
		// before the tap, so the burst below is checked with that trigger already delivered.
		GameObject stray = new GameObject ("stray");
		stray.transform.position = GameObject.FindGameObjectsWithTag ("butterfly1") [0].transform.position;
		stray.AddComponent<BoxCollider> ().size = new Vector3 (40, 40, 10);
		stray.AddComponent<Rigidbody> ().useGravity = false;
		Host.Wait (0.05f);
		Object.Destroy (stray);
		Game.Tap (GameObject.FindGameObjectsWithTag ("butterfly2") [0]);
		Assert.Equal (4, Game.Count ("butterfly"));
		Assert.Equal ("4", Moves ());
		Host.Wait (0.5f);
		Assert.Equal (4, Game.Count ("butterfly2"));
		Assert.Equal (0, Game.Count ("butterfly1") + Game.Count ("butterfly"));

		GameObject[] tiles = GameObject.FindGameObjectsWithTag ("butterfly2");
		// Highest y first, so tiles[0] is the top tile and tiles[3] the bottom one; a destroyed
		// object tests false.
		System.Array.Sort (tiles, (a, b) => b.transform.position.y.CompareTo (a.transform.position.y));
		Game.Tap (tiles [0]);
		Host.Frame ();
		Assert.Equal (4, Game.Count ("butterfly"));
		Host.Wait (1f);
		Assert.False (tiles [3]);
		Assert.Equal (2, Game.Count ("butterfly2"));
		Host.Wait (2f);
		Assert.Equal (0, Game.Count ("butterfly"));
		Assert.Equal ("3", Moves ());

		// Subtracting half the screen turns a pixel into world coordinates, the inverse of Tap
		// (GameObject). Raising the flag should spawn four butterflies within 0.05 s and clear it.
		LoadGrid.finalDestroyObjPosition = Game.Pixel (0, 0) - new Vector3 (Host.Width / 2, Host.Height / 2, 45);
		LoadGrid.isAppearFourButter = true;
		Host.Wait (0.05f);
		Assert.Equal (4, Game.Count ("butterfly"));
		Assert.False (LoadGrid.isAppearFourButter);
	}

	[Fact]
	public void WinningSavesProgressShowsThePanelAndGoesOn ()
	{
		// With levels=1 saved, winning level index 1 should store 2, one past the level won.
		Game.Start (2, 1, "levels=1\n");
		SoundManager sound = Game.Get<SoundManager> ("SoundManager");
		Game.SolvePlus ();
		Assert.True (LoadGrid.isLevelComplete);
		Assert.Equal (2, PlayerPrefs.GetInt ("levels"));
		Host.Wait (2f);
		Assert.True (Shown ("levelCompleted"));
		Assert.Same (sound.levelClearClip, sound.bgMusic.clip);
		Assert.True (sound.bgMusic.isPlaying);
		Game.Click ("levelCompleteNextLevel_Button");
		Host.Wait (1.1f);
		Assert.Equal ("3", Game.Get<tk2dTextMesh> ("levelText").text);
		Assert.False (LoadGrid.isLevelComplete);

		Game.Start (2, 1);
		Game.SolvePlus ();
		Game.Click ("levelCompleteSelectLevel_Button");
		Host.Frame ();
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotNull (GameObject.Find ("selectLevel"));
		Assert.Null (GameObject.Find ("play"));

		// Level 99 is the last of the hundred select buttons; winning it should show gameOver
		// instead of levelCompleted.
		Game.Start (2, 99);
		Game.SolvePlus ();
		Host.Wait (2f);
		Assert.True (Shown ("gameOver"));
		Assert.False (Shown ("levelCompleted"));
		Game.Click ("yay_Button");
		Host.Frame ();
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotNull (GameObject.Find ("play"));
	}

	[Fact]
	public void RunningOutOfMovesShowsTheFailedPanelAndTryAgainReplays ()
	{
		// Level 60 starts with 14 moves. Each pass taps the first leaf, bud or flower, which costs
		// a move, until the static counter reaches zero.
		Game.Start (2, 60);
		SoundManager sound = Game.Get<SoundManager> ("SoundManager");
		Assert.Equal ("14", Moves ());
		while (LoadGrid.remainngMoves > 0) {
			List<GameObject> growing = new List<GameObject> (GameObject.FindGameObjectsWithTag ("leaf"));
			growing.AddRange (GameObject.FindGameObjectsWithTag ("bud"));
			growing.AddRange (GameObject.FindGameObjectsWithTag ("flower"));
			Game.Tap (growing [0]);
		}
		Assert.False (Game.Get<tk2dUIItem> ("back_Button").enabled);
		Host.Wait (3f);
		Assert.True (Shown ("levelfailed"));
		Assert.Same (sound.levelFailedClip, sound.bgMusic.clip);
		Assert.False (LoadGrid.isLevelComplete);

		// Try again replays the same level: 14 moves and the five leaves of its layout.
		Game.Click ("levelFailedTryAgain_Button");
		Host.Frame ();
		Assert.Equal ("14", Moves ());
		Assert.Equal (5, Game.Count ("leaf"));
		Assert.False (Shown ("levelfailed"));
	}

	[Fact]
	public void QuitAndRestartPanelsStopTimeAndAnswerYesOrNo ()
	{
		// An open quit panel freezes game time: a second's wait leaves Time.time unchanged, and a
		// tap beneath the panel leaves the leaf ungrown.
		Game.Start (2, 0);
		Game.Click ("back_Button");
		Assert.NotNull (GameObject.Find ("quitLevel"));
		Assert.False (Game.Get<tk2dUIItem> ("restart_Button").enabled);
		float time = Time.time;
		Host.Wait (1f);
		Assert.Equal (time, Time.time);
		Game.Tap (Game.Pixel (3, 1));
		Assert.Equal ("leaf", Game.TagAt (3, 1));
		Game.Click ("quitNo_Button");
		Assert.Null (GameObject.Find ("quitLevel"));
		Assert.True (Game.Get<tk2dUIItem> ("back_Button").enabled);
		Host.Frame ();
		Assert.True (Time.time > time);

		Game.Click ("restart_Button");
		Assert.NotNull (GameObject.Find ("restartLevel"));
		Game.Click ("restartNo_Button");
		Assert.Null (GameObject.Find ("restartLevel"));
		Host.Key (KeyCode.Escape);
		Assert.NotNull (GameObject.Find ("quitLevel"));
		Host.Key (KeyCode.Escape);
		Assert.Null (GameObject.Find ("quitLevel"));

		Game.Tap (Game.Pixel (3, 1));
		Assert.Equal ("6", Moves ());
		Game.Click ("restart_Button");
		// Yes here restarts the level: back to 7 moves and a leaf at (3, 1).
		Game.Click ("restratYes_Button");
		Host.Frame ();
		Assert.Equal ("7", Moves ());
		Assert.Equal ("leaf", Game.TagAt (3, 1));

		Game.Click ("back_Button");
		Game.Click ("quitYes_Button");
		Host.Frame ();
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotNull (GameObject.Find ("selectLevel"));
	}

	[Fact]
	public void SoundManagerPlaysSixteenEffectsOnlyWithSoundOnAndMusicByItsFlag ()
	{
		Game.Start (2, 0);
		SoundManager sound = Game.Get<SoundManager> ("SoundManager");
		Assert.Equal (1f, sound.bgMusic.volume);
		Assert.True (sound.bgMusic.isPlaying);
		// The effect calls should return 0 to 15 in turn, then PlayClip should return -1. After
		// 1.1 s with sound off, the effect call returns -1.
		for (int i = 0; i < 16; i++)
			Assert.Equal (i, sound.PlayButtreflySoundWithoutClick ());
		Assert.Equal (-1, sound.PlayClip ());
		Host.Wait (1.1f);
		MyGlobalValue.sound = false;
		Assert.Equal (-1, sound.PlayButtreflySoundWithoutClick ());
		sound.PlayButtreflySoundWithClick ();
		Assert.Equal (0, sound.PlayClip ());

		// Saved and reloaded in the same run, music off shows as volume 0 while the music keeps
		// playing.
		MyGlobalValue.music = false;
		MyGlobalValue.SaveSettings ();
		Host.Load (2);
		Host.Frame ();
		sound = Game.Get<SoundManager> ("SoundManager");
		Assert.Equal (0f, sound.bgMusic.volume);
		Assert.True (sound.bgMusic.isPlaying);
	}

	[Fact]
	public void TileAndButterflyAnimationsStartAfterTheirDelays ()
	{
		Game.Start (2, 0);
		tk2dSpriteAnimator tile = GameObject.FindGameObjectsWithTag ("butterfly2") [0].GetComponent<tk2dSpriteAnimator> ();
		Host.Wait (0.45f);
		Assert.False (tile.Playing);
		bool played = false;
		// Frame length is the host's, so the check asks only that playing starts at some frame
		// within the next seventy.
		for (int i = 0; i < 70; i++, Host.Frame ())
			played |= tile.Playing;
		Assert.True (played);

		Game.Tap (tile.gameObject);
		GameObject[] flying = GameObject.FindGameObjectsWithTag ("butterfly");
		Host.Wait (0.25f);
		// go && skips butterflies already destroyed; the survivors should start playing between
		// 0.25 and 0.65 s.
		Assert.DoesNotContain (flying, go => go && go.GetComponent<tk2dSpriteAnimator> ().Playing);
		Host.Wait (0.4f);
		GameObject[] flown = System.Array.FindAll (flying, go => go);
		Assert.NotEmpty (flown);
		Assert.All (flown, go => Assert.True (go.GetComponent<tk2dSpriteAnimator> ().Playing));
	}
}
