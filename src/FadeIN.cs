/*
 * Runs a timed splash: ShowImage records a start time and turns fading on. Each frame, Update then
 * calls FadeImages, which waits stayTime seconds and cross-fades sprite 0 out and sprites 1 and 2
 * in. At the end it loads the next scene in build order. _myTexture needs at least three entries
 * that carry a tk2dSprite.
 */
using UnityEngine;

public class FadeIN : MonoBehaviour {
	
	
	public GameObject[] _myTexture;
	public float stayTime = 3.0f;
	public float fadeTime = 2.0f;
	bool gameboo;
	bool isFading;
	private float lastStartTime = -100.0f;
	
	// Use this for initialization
	void Start () {
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, false);
		ShowImage();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isFading){
			FadeImages();
		}
	}
	public Color[] realColor;
	void FadeImages(){
		// With stayTime 3 and fadeTime 2, the value is 0 at 3 s, 1 at 5 s and 1.5 at 6 s.
		// Color.Lerp clamps it, so colours hold before and after the fade.
		float timeInterval = (Time.time - lastStartTime - stayTime) / fadeTime;
		if (timeInterval <= 1.5f) {
			Color oldColor =_myTexture[0].GetComponent<tk2dSprite>().color;
			Color toColor  = new Color(1, 1, 1, 0);
			// Lerping from the current colour each frame makes sprite 0 approach transparency
			// faster than linearly.
			_myTexture[0].GetComponent<tk2dSprite>().color = (Color.Lerp(oldColor , toColor , timeInterval));
			_myTexture[1].GetComponent<tk2dSprite>().color = (Color.Lerp(toColor , new Color(1, 1, 1,1) , timeInterval));
			_myTexture[2].GetComponent<tk2dSprite>().color = (Color.Lerp(toColor , new Color(1, 1, 1,1) , timeInterval));
		}
		else {
			Application.LoadLevel(Application.loadedLevel + 1);
			// Clearing the flag stops Update from requesting the load again.
			isFading=false;
			lastStartTime=Time.time;
		}
		
	}
	public void ShowImage(){
		isFading	=true;
		lastStartTime = Time.time;
	}
}
