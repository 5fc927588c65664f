/*
 * Checks the splash, menu and level-select scenes and the prefs file they share with the game
 * scene. Each test starts a scene through Game.Start, steps time with Host.Wait, Host.Frame,
 * clicks and Escape keys. It then reads named objects, Animation.lastPlayed, Menu.menuState and
 * the prefs file. The last test calls ReadMyData directly, with no scene loaded.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static float Alpha (int image)
	{
		// Splash images are the sprites named _myTexture followed by their number.
		return Game.Get<tk2dSprite> ("_myTexture" + image).color.a;
	}

	[Fact]
	public void SplashFadesItsImagesAndOpensTheMenuAtSixSeconds ()
	{
		// The waits add up to checks at 2.9, 4.0, 5.5, 5.95 and 6.05 s. Image 2 is half faded at 4
		// s, and image 0 gone and image 1 opaque by 5.5 s. The menu scene opens between 5.95 and
		// 6.05 s.
		Game.Start (0);
		Host.Wait (2.9f);
		Assert.Equal (1f, Alpha (0));
		Assert.Equal (0f, Alpha (1));
		Host.Wait (1.1f);
		Assert.InRange (Alpha (2), 0.4f, 0.6f);
		Host.Wait (1.5f);
		Assert.Equal (0f, Alpha (0), 3);
		Assert.Equal (1f, Alpha (1));
		Host.Wait (0.45f);
		Assert.Equal (0, Application.loadedLevel);
		Host.Wait (0.1f);
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotNull (GameObject.Find ("Menu"));
	}

	[Fact]
	public void PlayOpensLevelSelectAfterTheExitAnimations ()
	{
		Game.Start (1);
		Game.Click ("play");
		// The exit animation starts at once, but the level select only appears between 0.35 and
		// 0.45 s.
		Assert.Equal ("playBackAnimation", Game.Get<Animation> ("play").lastPlayed);
		Host.Wait (0.35f);
		Assert.Null (GameObject.Find ("selectLevel"));
		Host.Wait (0.1f);
		Assert.NotNull (GameObject.Find ("selectLevel"));
		Assert.Null (GameObject.Find ("play"));
		Assert.Equal (Menu.MenuState.play, Menu.menuState);
	}

	[Fact]
	public void SubScreensReturnToTheMainButtons ()
	{
		Game.Start (1);
		Game.Click ("aboutus");
		Host.Wait (0.5f);
		Game.Click ("aboutusBackButton");
		Assert.Null (GameObject.Find ("aboutUs"));
		Assert.Equal ("aboutusAnimation", Game.Get<Animation> ("aboutus").lastPlayed);
		// Each main button should open exactly one of these screens. Escape from it returns
		// menuState to none with the settings button back and no quit prompt.
		string[] screens = { "helpSc", "aboutUs", "selectLevel" };
		foreach (string button in new[] { "help", "aboutus", "play" }) {
			Game.Click (button);
			Host.Wait (0.5f);
			Assert.Single (screens, screen => GameObject.Find (screen) != null);
			Host.Key (KeyCode.Escape);
			Assert.Equal (Menu.MenuState.none, Menu.menuState);
			Assert.NotNull (GameObject.Find ("seting"));
			Assert.DoesNotContain (screens, screen => GameObject.Find (screen) != null);
			Assert.Null (GameObject.Find ("QuitScreen"));
		}
		Game.Click ("play");
		Host.Wait (0.5f);
		Game.Click ("selectLevelBackButton");
		Assert.NotNull (GameObject.Find ("play"));
	}

	[Fact]
	public void EscapeOnTheMainButtonsTogglesTheQuitPrompt ()
	{
		Game.Start (1);
		Host.Key (KeyCode.Escape);
		Assert.NotNull (GameObject.Find ("QuitScreen"));
		Assert.Null (GameObject.Find ("play"));
		Host.Key (KeyCode.Escape);
		Assert.Null (GameObject.Find ("QuitScreen"));
		// Escape alternates the prompt: the third press reopens it so No can close it, and the
		// fourth so Yes can set Host.quit.
		Host.Key (KeyCode.Escape);
		Game.Click ("QuitNoButton");
		Assert.Null (GameObject.Find ("QuitScreen"));
		Assert.NotNull (GameObject.Find ("play"));
		Host.Key (KeyCode.Escape);
		Assert.False (Host.quit);
		Game.Click ("QuitYesButton");
		Assert.True (Host.quit);
	}

	[Fact]
	public void SettingsSwitchMusicAndSoundSaveThemAndBackReturns ()
	{
		// Start returns the temp prefs path, so each switch is checked in the file right after its
		// click. Sprite ids are looked up by name, so the checks hold whatever order the
		// collection has.
		string prefs = Game.Start (1);
		Game.Click ("seting");
		Host.Wait (0.5f);
		Seeting seeting = Game.Get<Seeting> ("setting");
		tk2dSpriteCollectionData sprites = seeting.spcollection.spriteCollection;
		Assert.Equal (sprites.GetSpriteIdByName ("on button green"), seeting.musicOn.GetComponent<tk2dSprite> ().spriteId);
		Game.Click ("musicOff");
		Assert.Equal (0f, Game.Get<SoundManager> ("SoundManager").bgMusic.volume);
		Assert.Equal (sprites.GetSpriteIdByName ("off button green"), seeting.musicOff.GetComponent<tk2dSprite> ().spriteId);
		Assert.Equal (sprites.GetSpriteIdByName ("on button grey"), seeting.musicOn.GetComponent<tk2dSprite> ().spriteId);
		Assert.Contains ("Music=0", File.ReadAllLines (prefs));
		Game.Click ("sfxOff");
		Assert.True (Game.Get<AudioSource> ("tk2dUIAudioManager").mute);
		Assert.Equal (sprites.GetSpriteIdByName ("off button green"), seeting.sfxOff.GetComponent<tk2dSprite> ().spriteId);
		Assert.Contains ("Sound=0", File.ReadAllLines (prefs));
		Game.Click ("sfxOn");
		Game.Click ("musicOn");
		Assert.False (Game.Get<AudioSource> ("tk2dUIAudioManager").mute);
		Assert.Equal (1f, Game.Get<SoundManager> ("SoundManager").bgMusic.volume);
		Assert.Contains ("Sound=1", File.ReadAllLines (prefs));

		Game.Click ("setingBackButton");
		Host.Frame ();
		Assert.Equal (Menu.MenuState.none, Menu.menuState);
		Assert.Null (GameObject.Find ("setting"));
		Assert.Equal ("playAnimation", Game.Get<Animation> ("play").lastPlayed);
		Assert.Equal ("settingAnimation", Game.Get<Animation> ("seting").lastPlayed);
	}

	[Fact]
	public void LevelSelectLocksLevelsAboveTheSavedProgressAndOpensUnlockedOnes ()
	{
		Game.Start (1, 0, "levels=3\n");
		Game.Click ("play");
		Host.Wait (0.5f);
		// With levels=3, buttons 0 to 3 show their one-based number and 4 and up show a lock.
		for (int i = 0; i < 100; i++) {
			Transform face = GameObject.Find ("" + i).transform.GetChild (0);
			Assert.Equal (i > 3, face.Find ("Lock").gameObject.activeSelf);
			Assert.Equal (i <= 3, face.Find ("Text").gameObject.activeSelf);
		}
		Assert.Equal ("4", GameObject.Find ("3").transform.GetChild (0).Find ("Text").GetComponent<tk2dTextMesh> ().text);
		// Clicking the locked button leaves the menu scene loaded.
		Game.Click ("4");
		Host.Frame ();
		Assert.Equal (1, Application.loadedLevel);

		// A 400-pixel drag to the left should settle levelsRoot one page over at -768, with the
		// hover marker under indicator 1.
		Host.Press (600, 512);
		Host.Drag (400, 512);
		Host.Release (200, 512);
		Host.Wait (1.1f);
		Assert.Equal (-768f, GameObject.Find ("levelsRoot").transform.position.x, 2);
		Assert.Equal (GameObject.Find ("levelSelectionPageIndicatior1").transform.position.x, GameObject.Find ("levelSelectionPageHover").transform.position.x, 2);

		Game.Click ("3");
		Host.Frame ();
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (3, MyGlobalValue.levelSelected);
		Assert.Equal ("4", Game.Get<tk2dTextMesh> ("levelText").text);

		// With every level unlocked, a slow 20-pixel drag after a 0.6 s hold should leave
		// levelsRoot at -4 × 768 = -3072.
		Game.Start (1, 0, "levels=100\n");
		Game.Click ("play");
		Host.Wait (1.1f);
		Host.Press (400, 512);
		Host.Wait (0.6f);
		Host.Release (380, 512);
		Host.Wait (1.1f);
		Assert.Equal (-4 * 768f, GameObject.Find ("levelsRoot").transform.position.x, 2);
		Assert.Equal (GameObject.Find ("levelSelectionPageIndicatior4").transform.position.x, GameObject.Find ("levelSelectionPageHover").transform.position.x, 2);
	}

	[Fact]
	public void ProgressAndSettingsSavedByOneRunAreReadByTheNext ()
	{
		// The first run saves Music=0, Sound=0 and the win at level index 1. The second run, on
		// the same file, starts muted and unlocks button 2, labelled 3, but not button 3.
		string prefs = Game.Start (2, 1, "Music=0\nSound=0\n");
		Assert.Equal (0f, Game.Get<SoundManager> ("SoundManager").bgMusic.volume);
		Game.SolvePlus ();
		Game.Restart (1, prefs);
		Assert.True (Game.Get<AudioSource> ("tk2dUIAudioManager").mute);
		Assert.Equal (0f, Game.Get<SoundManager> ("SoundManager").bgMusic.volume);
		Game.Click ("play");
		Host.Wait (0.5f);
		Assert.Equal ("3", GameObject.Find ("2").transform.GetChild (0).Find ("Text").GetComponent<tk2dTextMesh> ().text);
		Assert.True (GameObject.Find ("3").transform.GetChild (0).Find ("Lock").gameObject.activeSelf);
	}

	[Fact]
	public void LevelDataIsReadFromTheLevelFileAndAMalformedTileListThrows ()
	{
		ReadMyData.LoadMyData ("level1");
		Assert.Equal ("1", ReadMyData.levelTextNo);
		Assert.Equal ("7", MyGlobalValue.currentLevelData.targetMoves);
		Assert.Equal (30, ReadMyData.tiles.Length);
		// Tile index 11 is row 2, column 1, and 16 is row 3, column 1.
		Assert.Equal (new[] { 5, 1 }, new[] { ReadMyData.tiles [11], ReadMyData.tiles [16] });

		// A scratch level file with a non-number in its tile list. The moves are already read when
		// the tiles fail to parse. finally deletes the file so no later test finds it.
		string file = Path.Combine (AppContext.BaseDirectory, "Resources", "malformedTest.xml");
		File.WriteAllText (file, "<Data><Level>9</Level><Moves>4</Moves><Tiles>1,x,0</Tiles></Data>");
		try {
			Assert.Throws<FormatException> (() => ReadMyData.LoadMyData ("malformedTest"));
			Assert.Equal ("4", ReadMyData.levelMovesNo);
		} finally {
			File.Delete (file);
		}
	}
}
