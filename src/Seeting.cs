/*
 * Runs the settings panel, where music and sound effects each have an On and an Off button. Start
 * reads the flags in MyGlobalValue and paints the active button of each pair green and the other
 * grey. Click handlers are added in OnEnable and removed in OnDisable. Each handler sets its flag,
 * saves it, and repaints the pair. The music handlers then have the scene's SoundManager re-apply
 * the background volume. The effect handlers mute or unmute the tk2d UI audio source when one
 * exists.
 */
using UnityEngine;

public class Seeting : MonoBehaviour
{
	public tk2dUIItem  backButton;
	public tk2dUIItem  musicOff;
	public tk2dUIItem  musicOn;

	public	tk2dUIItem  sfxOff;
	public	tk2dUIItem  sfxOn;
	public tk2dSpriteCollection spcollection;
	/// <summary>
	/// Found by object name in Start, so the scene needs an object named "SoundManager" with this
	/// component before any music button is clicked.
	/// </summary>
	SoundManager  soundManager;

	void Awake ()
	{
	}
	


	// Use this for initialization
	void Start ()
	{
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		// Green marks the current state: with music on, On is green and Off is grey, and the
		// reverse when it is off. Sprites are looked up by name, so these names must exist in the
		// collection.
		if(MyGlobalValue.music) {
			musicOff.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("off button grey"));
			musicOn.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("on button green"));
		}
		else {
			musicOff.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("off button green"));
			musicOn.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("on button grey"));
		}
		if(MyGlobalValue.sound) {
			sfxOff.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("off button grey"));
			sfxOn.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("on button green"));
		}
		else {
			sfxOff.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("off button green"));
			sfxOn.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("on button grey"));
		}

	}


	/// <summary>
	/// Each += here has a matching -= in OnDisable, so hiding and showing the panel again does not
	/// attach the handlers twice.
	/// </summary>
	void OnEnable()
	{
		backButton.OnClick += BackButtonClicked;
		musicOff.OnClick += MusicOffClicked;
		musicOn.OnClick += MusicOnClicked;
		sfxOff.OnClick += SfxOffClicked;
		sfxOn.OnClick += SfxOnClicked;
	}

	// Update is called once per frame
	void Update () 
	{
		// Escape counts as Back only while Menu is in the setting state, so the key does nothing
		// here while another menu is showing.
		if(Input.GetKeyDown(KeyCode.Escape) && Menu.menuState == Menu.MenuState.setting) {
			BackButtonClicked();
		}
	}


	void OnDisable()
	{
		backButton.OnClick -= BackButtonClicked;
		musicOff.OnClick -= MusicOffClicked;
		musicOn.OnClick -= MusicOnClicked;
		sfxOff.OnClick -= SfxOffClicked;
		sfxOn.OnClick -= SfxOnClicked;
	}
	

	
	void BackButtonClicked()
	{
	}
	
	void MusicOffClicked()
	{

		// The flag is set before SaveSettings so the stored value matches the click, and the log
		// then reads "Music" back from PlayerPrefsX.
		MyGlobalValue.music = false;
		MyGlobalValue.SaveSettings();

		Debug.Log("Music sound  :  "+PlayerPrefsX.GetBool("Music"));
		if(MyGlobalValue.music==false) {
			musicOff.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("off button green"));
			musicOn.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("on button grey"));
		}
		// StartStopSounds sets the background volume to 0 instead of stopping the source, and
		// restarts the background clip.
		soundManager.StartStopSounds();
	}
	
	void MusicOnClicked()
	{
		MyGlobalValue.music = true;
		MyGlobalValue.SaveSettings();

		Debug.Log("Music sound  :  "+PlayerPrefsX.GetBool("Music"));

		if(MyGlobalValue.music==true) {
			musicOff.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("off button grey"));
			musicOn.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("on button green"));
		}
		soundManager.StartStopSounds();
	}

	void SfxOffClicked()
	{
			// The UI click source is muted only when an object named tk2dUIAudioManager is in the
			// scene. Without it, only the flag and the saved setting change.
			if(GameObject.Find("tk2dUIAudioManager")) 
			{
				GameObject.Find("tk2dUIAudioManager").GetComponent<AudioSource>().mute =true;

			}
			PlayerPrefsX.SetBool("Sound",false);
			MyGlobalValue.sound = false;
			MyGlobalValue.SaveSettings();
			if(MyGlobalValue.sound == false) {
				sfxOff.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("off button green"));
				sfxOn.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("on button grey"));
			}


	}
	
	void SfxOnClicked()
	{

		if(GameObject.Find("tk2dUIAudioManager")) {
			
			GameObject.Find("tk2dUIAudioManager").GetComponent<AudioSource>().mute =false;
		}
		// The flag is set to true here, so the check below always repaints On green and Off grey.
		MyGlobalValue.sound = true;
		MyGlobalValue.SaveSettings();
		if(MyGlobalValue.sound == true) {
			sfxOff.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("off button grey"));
			sfxOn.GetComponentInChildren<tk2dSprite>().SetSprite(spcollection.spriteCollection.GetSpriteIdByName("on button green"));
		}

	}

}
