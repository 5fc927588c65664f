/*
 * Holds game-wide static state shared across scenes: audio toggles, level selection and progress,
 * and pause flags. PlayerPrefs persists it. LoadSettings falls back to the in-memory values and
 * then writes them back, so the keys always exist. SaveSettings and saveGame write their values
 * and flush them to disk.
 */
using UnityEngine;

public class MyGlobalValue : MonoBehaviour
{

	public const int MAX_LEVELES = 100;
	public  static bool isTesting = true;
	public  static bool music = true;
	public  static bool sound = true;
	public  static MyData currentLevelData;
	public  static int levelSelected = 0;
	public  static int levelsUnlocked = 0;
	public static bool gamePaused= false;
		public static bool isSelectLevel= false;
	void Start(){
		Debug.Log("levelSelected" +levelSelected);
		Debug.Log("levelsUnlocked" +levelsUnlocked);
	}
	public  static  void LoadSettings(){
		music = PlayerPrefsX.GetBool("Music", music);
		sound = PlayerPrefsX.GetBool("Sound", sound);
		PlayerPrefsX.SetBool("Music", music);
		PlayerPrefsX.SetBool("Sound", sound);
		Debug.Log("music" + music);
		Debug.Log("sound" + sound);
	}
	
	
	public  static  void SaveSettings(){
		PlayerPrefsX.SetBool("Music", music);
		PlayerPrefsX.SetBool("Sound", sound);
		PlayerPrefs.Save ();
	}
	public  static void LoadGame()
	{
		// GetInt returns 0 for a missing key, so a fresh install starts with zero levels unlocked.
		levelsUnlocked = PlayerPrefs.GetInt("levels");
		
		
		
	}
	public static void saveGame()
	{
		PlayerPrefs.SetInt("levels", levelsUnlocked);
		PlayerPrefs.Save ();
	}
	
}
