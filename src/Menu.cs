/*
 * Drives the main menu as a small state machine held in the static menuState. Each main button
 * logs a Flurry event, sets a flag and a state, and asks for a banner ad on Android. It then plays
 * the buttons' back animations and, after 0.4 seconds, opens the panel its flag names. Back
 * buttons and Escape play the forward animations, which restore the main buttons and return the
 * state to none, and Update then hides any leftover panel each frame. Escape at the main screen
 * toggles a quit prompt, and the Sound preference is applied to the UI audio source on wake and
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour
{
	
	public GameObject play;
	public GameObject help;
	public GameObject seting;
	public GameObject aboutus;
	public GameObject aboutUs;
	public GameObject helpSc;
	public GameObject setting;  
	public GameObject selectLevel;
	public Transform scrollText;
	public Transform thumbButton;

	public enum MenuState
	{
		play,
		setting,
		help,
		aboutUs,
		none
	}

	/// <summary>
	/// Static, so it keeps its value across scene loads; Start resets it to none.
	/// </summary>
	public static MenuState menuState;


	public tk2dUIItem selectLevelBackButton;
	public tk2dUIItem playButton;
	public tk2dUIItem settingButton;
	public tk2dUIItem aboutUsButton;
	public tk2dUIItem helpButton;
	public tk2dUIItem aboutusBackButton;
	public tk2dUIItem setingBackButton;
	public GameObject QuitScreen;
	public tk2dUIItem QuitYesButton;
	public tk2dUIItem QuitNoButton;
	public tk2dSpriteCollection sp_collection;

	bool isPlay;
	bool isAboutus;
	bool isSetting;
	bool isHelp;
	bool isAboutUsAnimation;
	bool isSettingAnimation;
	/// <summary>
	/// Set on Escape key down and cleared by QuitGame. It is checked on key up in the none state.
	/// </summary>
	bool isQuitConferm;
	bool isAboutUs;


	/// <summary>
	/// Captured in Awake so Update can put the scrolling text back whenever the state is none.
	/// </summary>
	Vector3 scrollTextStartPosition ;

	void  Awake ()
	{



		Debug.Log ("MyGlobalValue.isSelectLevel " + MyGlobalValue.isSelectLevel);
		MyGlobalValue.LoadSettings ();
		// The UI audio source is muted unless the Sound preference is true. The object may be
		// missing, so its lookup is checked first.
		if (!PlayerPrefsX.GetBool ("Sound")) {
			if (GameObject.Find ("tk2dUIAudioManager")) {
				GameObject.Find ("tk2dUIAudioManager").GetComponent<AudioSource> ().mute = true;
			}

		}
		if ((PlayerPrefsX.GetBool ("Sound"))) {
			Debug.Log ("tk2dUIAudioManager   1");
			if (GameObject.Find ("tk2dUIAudioManager")) {
				Debug.Log ("tk2dUIAudioManager   2");
				GameObject.Find ("tk2dUIAudioManager").GetComponent<AudioSource> ().mute = false;
			}
		}


		scrollTextStartPosition = scrollText.localPosition;   

	}

	void Start ()
	{
		menuState = MenuState.none;

		// When MyGlobalValue.isSelectLevel is true, the scene opens on level select instead of the
		// main buttons. The flag is then cleared so this applies only once.
		if (MyGlobalValue.isSelectLevel) {

			play.SetActive (false);
			help.SetActive (false);
			seting.SetActive (false);
			aboutus.SetActive (false);
			selectLevel.SetActive (true);
			MyGlobalValue.isSelectLevel = false;
		}
	}

	void OnEnable ()
	{
		playButton.OnClick += PlayClicked;
		settingButton.OnClick += SettingClicked;
		aboutUsButton.OnClick += AboutUsClicked;
		helpButton.OnClick += HelpClicked;
		aboutusBackButton.OnClick += AboutUsBackClicked;
		// Both back buttons share one handler that returns to the main menu.
		setingBackButton.OnClick += AboutUsBackClicked;
		selectLevelBackButton.OnClick += SelectLevelBackClicked;

		QuitYesButton.OnClick += QuitYesClicked;
		QuitNoButton.OnClick += QuitNoClicked;
	}
	void OnDisable ()
	{
		playButton.OnClick -= PlayClicked;
		settingButton.OnClick -= SettingClicked;
		aboutUsButton.OnClick -= AboutUsClicked;
		helpButton.OnClick -= HelpClicked;
		aboutusBackButton.OnClick -= AboutUsBackClicked;
		setingBackButton.OnClick -= AboutUsBackClicked;
		selectLevelBackButton.OnClick -= SelectLevelBackClicked;

		QuitYesButton.OnClick -= QuitYesClicked;
		QuitNoButton.OnClick -= QuitNoClicked;
	}

	void Update ()
	{
		// An active level-select panel forces the play state, so Escape there routes to
		// SelectLevelBackClicked.
		if (selectLevel.activeSelf) {
			menuState = MenuState.play;
		}

		if (menuState == MenuState.none) {
			if (aboutUs.activeSelf) {
				aboutUs.SetActive (false);
			}
			if (helpSc.activeSelf) {
				helpSc.SetActive (false);
			}
			if (setting.activeSelf) {
				setting.SetActive (false);
			}
			// While no panel is open, each frame resets the scroll text and puts the scroll thumb
			// back at local y = 3.5.
			scrollText.localPosition = scrollTextStartPosition;
			thumbButton.localPosition = new Vector3 (thumbButton.localPosition.x, 3.5f, thumbButton.localPosition.z);

			if (play.activeSelf) {
				QuitScreen.SetActive (false);
			}
		}

		if (menuState == MenuState.aboutUs) {
			if (helpSc.activeSelf)
				helpSc.SetActive (false);
			
		}


		if (selectLevel.activeSelf) {
			menuState = MenuState.play;
			play.SetActive (false);
			help.SetActive (false);
			seting.SetActive (false);
			aboutus.SetActive (false);
			if (QuitScreen.activeSelf) {
				QuitScreen.SetActive (false);
			}
		}


		if (Input.GetKeyDown (KeyCode.Escape)) {
			isQuitConferm = true;
		}
		if (Input.GetKeyUp (KeyCode.Escape)) {   

			Debug.Log ("GetKeyDown");
			// Dispatch happens on key up. Each state other than none returns to the main menu, and
			// none asks QuitGame to toggle the prompt.
			switch (menuState) {
			case MenuState.play:
				SelectLevelBackClicked ();
				Debug.Log ("escape From play Screen");
				break;
			case MenuState.help:

				Forword_Animation_Play ();
				Debug.Log ("escape From help Screen");
				if (helpSc.activeSelf) {
					helpSc.SetActive (false);
				}
				break;
			case MenuState.aboutUs:
				if (aboutUs.activeSelf) {
					aboutUs.SetActive (false);
				}
				Forword_Animation_Play ();
				Debug.Log ("escape From aboutUs Screen");


				break;
			case MenuState.setting:
				if (setting.activeSelf) {
					setting.SetActive (false);
				}
				Forword_Animation_Play ();
				Debug.Log ("escape From setting Screen");

				break;
			case MenuState.none:
				Debug.Log ("escape From Main Menu Screen");
				if (aboutUs.activeSelf) {
					aboutUs.SetActive (false);
				}
				if (helpSc.activeSelf) {
					helpSc.SetActive (false);
				}
				if (setting.activeSelf) {
					setting.SetActive (false);
				}
				if (isQuitConferm) {
					QuitGame ();
				}
				
				break;
			}	
		}
		// Re-applied every frame, so a change to the Sound preference takes effect on the next
		// frame.
		if (!PlayerPrefsX.GetBool ("Sound")) {
			if (GameObject.Find ("tk2dUIAudioManager")) {
				GameObject.Find ("tk2dUIAudioManager").GetComponent<AudioSource> ().mute = true;
			}
		}
		if ((PlayerPrefsX.GetBool ("Sound"))) {
			if (GameObject.Find ("tk2dUIAudioManager")) {
				GameObject.Find ("tk2dUIAudioManager").GetComponent<AudioSource> ().mute = false;
			}
		}



	}

	void QuitGame ()
	{
		isQuitConferm = false;
		// Toggles the prompt. The first call hides the four main buttons and shows it, and a
		// second call restores the buttons and hides it.
		if (!QuitScreen.activeSelf) {
			Debug.Log ("Quit Game");
			play.SetActive (false);
			seting.SetActive (false);
			help.SetActive (false);
			aboutus.SetActive (false);
			QuitScreen.SetActive (true);
			return;
		} else {
			Debug.Log ("Quit Game Cancel");
			play.SetActive (true);
			seting.SetActive (true);
			help.SetActive (true);
			aboutus.SetActive (true);
			QuitScreen.SetActive (false);
			return;
		}	
	}

	void QuitYesClicked ()
	{
		// The Flurry session is ended before the application quits.
		FlurryAndroid.onEndSession ();

		
		Application.Quit ();
	
	}

	void QuitNoClicked ()
	{
		QuitScreen.SetActive (false);        
		play.SetActive (true);
		seting.SetActive (true);
		help.SetActive (true);
		aboutus.SetActive (true);
	}

	void PlayClicked ()
	{
		FlurryAndroid.logEvent ("Play");
		isPlay = true;
		isAboutUsAnimation = false;
		isSettingAnimation = false;
		menuState = MenuState.play;
		if (Application.platform == RuntimePlatform.Android) {
			AdMobPlugin.RequestBannerAd(false);
		}

		StartCoroutine (Back_Animation_Play ());
	}

	void SettingClicked ()
	{   
		FlurryAndroid.logEvent ("Setting");
		isSetting = true;
		isAboutUsAnimation = false;
		menuState = MenuState.setting;
		if (Application.platform == RuntimePlatform.Android) {
			AdMobPlugin.RequestBannerAd(false);
		}

		StartCoroutine (Back_Animation_Play ());
	}

	void AboutUsClicked ()
	{     
		FlurryAndroid.logEvent ("AboutUs");
		
		isAboutus = true;	
		menuState = MenuState.aboutUs;
		if (Application.platform == RuntimePlatform.Android) {
			AdMobPlugin.RequestBannerAd(false);
		}

		StartCoroutine (Back_Animation_Play ());

	}

	void HelpClicked ()
	{     
		FlurryAndroid.logEvent ("Help");
		
		isHelp = true;
		isSettingAnimation = false;
		// The help panel is shown at once, before the back animation finishes, unlike the other
		// panels.
		if (!helpSc.activeSelf) {
			helpSc.SetActive (true);
		}
		menuState = MenuState.help;
		if (Application.platform == RuntimePlatform.Android) {
			AdMobPlugin.RequestBannerAd(false);
		}

		StartCoroutine (Back_Animation_Play ());
	}

	void AboutUsBackClicked ()
	{     
		
		Forword_Animation_Play ();
	}



	void SelectLevelBackClicked ()
	{     
		
		selectLevel.SetActive (false);  
		Forword_Animation_Play (); 


	}

	void Forword_Animation_Play ()
	{
		play.SetActive (true);
		help.SetActive (true);
		seting.SetActive (true);
		aboutus.SetActive (true);
		playButton.animation.Play ("playAnimation");
		settingButton.animation.Play ("settingAnimation");
		aboutUsButton.animation.Play ("aboutusAnimation");
		helpButton.animation.Play ("helpAnimation");
		// Setting none lets Update hide any open panel on the next frame.
		menuState = MenuState.none;
	
	}

	IEnumerator Back_Animation_Play ()
	{
		playButton.animation.Play ("playBackAnimation");
		settingButton.animation.Play ("settingBackAnimation");
		aboutUsButton.animation.Play ("aboutusBackAnimation");
		helpButton.animation.Play ("helpBackAnimation");
		// After the wait, the first set flag opens its panel and is cleared, checked in the order
		// play, about us, setting, help.
		yield return new WaitForSeconds (0.4f);
		if (isPlay) {
			selectLevel.SetActive (true);
			isPlay = false;
			yield break;
		} else if (isAboutus) {
			Debug.Log ("AboutUsClicked");
			if (!aboutUs.activeSelf) {
				aboutUs.SetActive (true);
			}
			isAboutus = false;
			yield break;
		} else if (isSetting) {
			if (!setting.activeSelf) {
				setting.SetActive (true);
			}
			isSetting = false;
			yield break;            
		} else if (isHelp) {
			if (!helpSc.activeSelf) {
				helpSc.SetActive (true);
			}
			isHelp = false;
			yield break; 
		}
	}
}
