/*
 * Runs one level of a tap-to-grow puzzle: Start loads the level's data, lays out a 5×6 grid of
 * tiles over the "bg" sprite, and reads the move budget. Update then handles each frame in order.
 * It reads Escape, schedules banner ad requests and removes butterflies that have left the
 * background. It checks for clear or failure and turns a tap into one move that replaces the
 * tapped tile with the next stage. Static fields carry the level number, moves left and
 * touch/complete flags across scene reloads. OnEnable subscribes the dialog buttons and OnDisable
 * removes those same subscriptions, so reloading the scene does not stack handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadGrid : MonoBehaviour {
	public tk2dTextMesh levelText;
	public tk2dTextMesh touchText;
	public GameObject  levelCompleted;
	public GameObject levelfailed;
	public GameObject quitLevel;
	public GameObject restartLevel;
	public GameObject gameOver;
	public GameObject bubbleEffect;
	public AudioSource ButterflySpreadSound;
	public AudioSource ButterflySpreadSoundwithClick;

	public tk2dUIItem back_Button;
	public tk2dUIItem restart_Button;
	
	public tk2dUIItem levelCompleteSelectLevel_Button;
	public tk2dUIItem levelCompleteNextLevel_Button;
	
	public tk2dUIItem levelFailedSelectlevel_Button;
	public tk2dUIItem levelFailedTryAgain_Button;
	
	public tk2dUIItem quitNo_Button;
	public tk2dUIItem quitYes_Button;
	
	public tk2dUIItem restartNo_Button;
	public tk2dUIItem restratYes_Button;

	public tk2dUIItem yay_Button;


	public GameObject tiles;
	public GameObject butterfly;
	/// <summary>
	/// Rebuilt in Start from tilesArray, in the same order as the inspector array.
	/// </summary>
	public static System.Collections.ArrayList gridInfo;
	public GameObject[] tilesArray;
	/// <summary>
	/// When set to true, FixedUpdate starts one burst at finalDestroyObjPosition on the next
	/// physics step and then clears the flag.
	/// </summary>
	public static bool isAppearFourButter = false;
	public static Vector3 finalDestroyObjPosition;
	
	/// <summary>
	/// One-based number of the level being played; Start sets it from MyGlobalValue.levelSelected
	/// plus one.
	/// </summary>
	public static int levelCounter = 0;
	
	/// <summary>
	/// Moves left, shown in touchText; each tap on a tagged tile takes one.
	/// </summary>
	public static int remainngMoves;
	public static bool  isTouchAble;
	public static bool isFourButterAvilable;
	public static bool isLevelComplete;
	
	
	 public static bool isRefreshingAdds = false;
	 
	 
	 public GameObject helpIndicator;
	 public GameObject helpText;
	 
	public tk2dSpriteCollection helpSpriteCollection;
	
	
	private SoundManager soundManager;
	/// <summary>
	/// Update restarts the result coroutines on every frame while their condition holds, so these
	/// flags limit each result sound to one play per scene.
	/// </summary>
	private bool levelClearSoundPlayed;
	private bool levelFailedSoundPlayed;

	
	
	/// <summary>
	/// Name of the timed analytics event, opened in Start and closed in OnDisable.
	/// </summary>
	private string eventName;
	
	/// <summary>
	/// timer holds Time.time between ad requests, and 0 after a request; lastTime marks the start
	/// of the current wait.
	/// </summary>
	private float timer = 0f;
	private float lastTime = 0f;
	// Use this for initialization
	void Start () {
		
		isRefreshingAdds = false;
		
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		isTouchAble = true;
		isLevelComplete = false;
		
		// levelSelected is zero-based, so levelSelected 0 gives levelCounter 1 after the increment
		// below and loads "level1".
		levelCounter = MyGlobalValue.levelSelected;
		
		// The help pointer and text stay visible only on the first level.
		if(levelCounter >=1)
		{
			helpText.SetActive(false);
			helpIndicator.SetActive(false);
		}
		
		
		levelCounter++;

		// Past the last level, nothing new is loaded, and the fields below keep whatever
		// ReadMyData last held.
		if(MyGlobalValue.levelSelected < MyGlobalValue.MAX_LEVELES)
		{
			Reload ();
		}
		
		levelText.text = ReadMyData.levelTextNo;
		touchText.text = ReadMyData.levelMovesNo;
		// If the move text does not parse, remainngMoves becomes 0, and the next Update turns off
		// touches.
		int.TryParse(ReadMyData.levelMovesNo, out remainngMoves);
		
		
		// Rebuilt on every scene start because the field is static and would otherwise keep the
		// previous level's objects.
		gridInfo = new System.Collections.ArrayList();
		
		for (int i =0; i < tilesArray.Length; i++ ) {
			gridInfo.Add(tilesArray[i].gameObject);
		}
		
		// Must run after Reload, because the layout is read from ReadMyData.tiles.
		LoadGridsData();
		
		
		// For example, a level text of "3" gives the event name "Level3".
		eventName = "Level" + ReadMyData.levelTextNo;
		Debug.Log ("eventName ----------------------------:  " + eventName);
		FlurryAndroid.logEvent(eventName,true);
	}
	
	
	
	void Awake(){
		
		
	}
	
	void OnEnable(){
	
		// timeScale is global and outlives a scene load, so a level left while a dialog was open
		// would start frozen without this reset.
		Time.timeScale = 1f;
		
		
			// The UI click sound follows the saved "Sound" preference; nothing happens when that
			// manager object is absent.
			if(PlayerPrefsX.GetBool("Sound") == false && GameObject.Find("tk2dUIAudioManager")){
		        GameObject.Find("tk2dUIAudioManager").GetComponent<AudioSource>().mute = true;
		}

		if(PlayerPrefsX.GetBool("Sound") == true  && GameObject.Find("tk2dUIAudioManager")){
		        GameObject.Find("tk2dUIAudioManager").GetComponent<AudioSource>().mute = false;
		}
				
		// Each subscription here has a matching removal in OnDisable, so a reloaded scene does not
		// add a second handler to these buttons.
		back_Button.OnClick += BackClicked;
		restart_Button.OnClick += RestartClicked;
		
		levelCompleteSelectLevel_Button.OnClick += levelCompleteSelectLevel_ButtonClicked;
		levelCompleteNextLevel_Button.OnClick += levelCompleteNextLevel_ButtonClicked;
		
		levelFailedSelectlevel_Button.OnClick += levelFailedSelectlevel_ButtonClicked;
		levelFailedTryAgain_Button.OnClick += levelFailedTryAgain_ButtonClicked;
		
		quitNo_Button.OnClick += quitNo_ButtonClicked;
		quitYes_Button.OnClick += quitYes_ButtonClicked;
		
		restartNo_Button.OnClick += restartNo_ButtonClicked;
		restratYes_Button.OnClick += restratYes_ButtonClicked;
		

        yay_Button.OnClick += delegate { Application.LoadLevel("Menu"); };

	
	}
	
	
	void OnDisable(){
		
	
		Debug.Log ("OnDisable...........   " + eventName);
		
		// Closes the timed event opened in Start with the same name.
		FlurryAndroid.endTimedEvent(eventName);
		
		Time.timeScale = 1f;
		back_Button.OnClick -= BackClicked;
		restart_Button.OnClick -= RestartClicked;
		
		levelCompleteSelectLevel_Button.OnClick -= levelCompleteSelectLevel_ButtonClicked;
		levelCompleteNextLevel_Button.OnClick -= levelCompleteNextLevel_ButtonClicked;
		
		levelFailedSelectlevel_Button.OnClick -= levelFailedSelectlevel_ButtonClicked;
		levelFailedTryAgain_Button.OnClick -= levelFailedTryAgain_ButtonClicked;
		
		quitNo_Button.OnClick -= quitNo_ButtonClicked;
		quitYes_Button.OnClick -= quitYes_ButtonClicked;
		
		restartNo_Button.OnClick -= restartNo_ButtonClicked;
		restratYes_Button.OnClick -= restratYes_ButtonClicked;
	}
	
	void BackClicked()
	{
		// Only one of the quit and restart dialogs can be open. Disabling both buttons stops the
		// other dialog from opening on top.
		if(isLevelComplete == false && restartLevel.activeSelf == false){
			quitLevel.SetActive (true);
			back_Button.enabled = false;
			restart_Button.enabled = false;
		
		}
	}
	
	void RestartClicked()
	{
		// Opens the restart prompt under the same rules as BackClicked, with the quit dialog as
		// the blocker.
		if(isLevelComplete == false && quitLevel.activeSelf == false){
			restartLevel.SetActive (true);
			back_Button.enabled = false;
			restart_Button.enabled = false;
		}
	}
	
	
	void levelCompleteSelectLevel_ButtonClicked()
	{
		MyGlobalValue.isSelectLevel = true;
		Application.LoadLevel("Menu");
		Debug.Log ("levelCompleteSelectLevel_ButtonClicked");
	}
	
	/// <summary>
	/// The next scene is loaded after a one-second delay inside loadNextLevel.
	/// </summary>
	void levelCompleteNextLevel_ButtonClicked()
	{
		StartCoroutine (loadNextLevel ());
		Debug.Log ("levelCompleteNextLevel_ButtonClicked");
	}
	
	
	
	void levelFailedSelectlevel_ButtonClicked()
	{
		MyGlobalValue.isSelectLevel = true;
		Application.LoadLevel("Menu");
		Debug.Log ("levelFailedSelectlevel_ButtonClicked");
	}
	
	void levelFailedTryAgain_ButtonClicked()
	{
		levelCounter--;
		Application.LoadLevel("GamePanel");
		Debug.Log ("levelFailedTryAgain_ButtonClicked");
	}
	
	
	
	void quitNo_ButtonClicked()
	{
		back_Button.enabled = true;
		restart_Button.enabled = true;
		
		Time.timeScale = 1f;
		quitLevel.SetActive (false);
	}
	
	void quitYes_ButtonClicked()
	{
		back_Button.enabled = true;
		restart_Button.enabled = true;
		
		// Tells the menu scene to open on level selection.
		MyGlobalValue.isSelectLevel = true;
	
		Application.LoadLevel("Menu");
		quitLevel.SetActive (false);
	}
	

	void restartNo_ButtonClicked()
	{
		back_Button.enabled = true;
		restart_Button.enabled = true;
		
		Time.timeScale = 1f;
		restartLevel.SetActive (false);
	}
	
	
	void restratYes_ButtonClicked()
	{
		back_Button.enabled = true;
		restart_Button.enabled = true;
		levelCounter--;
		Application.LoadLevel(Application.loadedLevel);
		restartLevel.SetActive (false);
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		
		// Escape opens the quit dialog when no dialog is showing. Otherwise it acts as "No" on
		// whichever dialog is open.
		if (Input.GetKeyDown(KeyCode.Escape))
        {
			
				if(quitLevel.activeSelf== false && restartLevel.activeSelf== false){
					
					
					if(isLevelComplete == false && restartLevel.activeSelf == false){
						quitLevel.SetActive (true);
						back_Button.enabled = false;
						restart_Button.enabled = false;
					
					}
					
				}
			else{
				if(quitLevel.activeSelf == true){
					back_Button.enabled = true;
					restart_Button.enabled = true;
					
					Time.timeScale = 1f;
					quitLevel.SetActive (false);
					
				}
				
				if(restartLevel.activeSelf == true){
					back_Button.enabled = true;
					restart_Button.enabled = true;
					
					Time.timeScale = 1f;
					restartLevel.SetActive (false);
				}
				
			}
        }
		
		
		// Ad timing: after a request, timer is 0, so the next frame restarts the wait at the
		// current time. For example, a wait that starts at 3 s requests again once Time.time
		// passes 13 s.
		if(timer <=0)
		{
			lastTime = Time.time;
		}

		timer = Time.time;
		
		if(timer > lastTime + 10)
		{
			Debug.Log("Ymymymymymymymymymmy  TIMe");
			AdMobPlugin.RequestBannerAd(false);
			timer = 0;
		}
		
		
		// Runs before the failure check below, so butterflies that have flown off the background
		// no longer count as present.
		DestroyButterfliesOutsideBg ();
		

		
		
		if(remainngMoves <= 0)
		{
			back_Button.enabled = false;
			restart_Button.enabled = false;
			
			
		}

		
		// Kept at 0 every frame while a dialog shows; the "No" handlers set it back to 1.
		if(quitLevel.activeSelf == true || restartLevel.activeSelf == true){
			
			Time.timeScale = 0f;
			
		}

		
		// Once nothing tagged as a growing tile or a still butterfly remains, the level counts as
		// cleared. This stays true on later frames, so the save and the coroutine repeat each
		// frame.
		if(IsLevelCleared() && remainngMoves >= 0){

			isLevelComplete = true;
			
			MyGlobalValue.levelSelected = levelCounter;
			
			
			
			// levelCounter is one more than the level just played, so clearing level index 0
			// stores 1. The unlock only moves forward past the saved "levels" value.
			if(levelCounter > PlayerPrefs.GetInt ("levels"))
			{
				MyGlobalValue.levelsUnlocked = levelCounter;
			}
			
			MyGlobalValue.saveGame();
			
			
			// Clearing the last level shows the final panel instead of the normal completion
			// panel.
			if(MyGlobalValue.levelSelected >=MyGlobalValue.MAX_LEVELES)
			{
				 StartCoroutine(AwasomeLevelComplete());
			}else{ 
		   		 StartCoroutine(MoveStartLevelComplete());
			}
		}
		
		
		if(remainngMoves <= 0){
			isTouchAble = false;
	    }
	    
		
		// Failure needs all of the following: no butterfly objects left, touches off (moves
		// spent), level not cleared, and no burst still waiting for FixedUpdate.
		if(CheckFourButterIsAvilable() == false && isTouchAble == false & isLevelComplete == false &&  isAppearFourButter == false){
			StartCoroutine(MoveStartFailed());
			
	    }
	    
		// Taps are ignored while a dialog is open or after touches are turned off. The raycast
		// reaches 500 units from the main camera.
		if(Input.GetMouseButtonDown(0) && isTouchAble == true && quitLevel.activeSelf == false && restartLevel.activeSelf == false){
					
		     Ray ray= Camera.main.ScreenPointToRay(Input.mousePosition);
		             RaycastHit hit;
		             if (Physics.Raycast(ray, out hit, 500)) {
									
			    
				    // Each branch below costs one move, decrements first, and applies the change
				    // only if the count did not go below zero.
				    if(hit.collider.tag == "butterfly2"){
				    	
				    	Debug.Log ("butterfly2");
				    	
				    	if(helpText.activeSelf == true)
				    	{
							helpText.SetActive(false);
							helpIndicator.SetActive(false);
						}
				    	
				    	soundManager.PlayButtreflySoundWithClick();
				    
				    	remainngMoves -- ;
				    	touchText.text = remainngMoves.ToString();
				    	Vector3 tilePosition = hit.collider.gameObject.transform.position;
				    	
				    	// Places tilesArray[7] one unit behind the tapped object's position,
				    	// before FourLineButter destroys that object.
				    	Instantiate(tilesArray[7],new Vector3(tilePosition.x, tilePosition.y, tilePosition.z + 1f),Quaternion.identity);
				       
				    	if(remainngMoves > -1)
				    	FourLineButter(hit.collider.gameObject);
						
				       
				       else if(remainngMoves <0)
				       {
							StartCoroutine(MoveStartFailed());
							
				       }
				       
						
					  						        
				    }else if(hit.collider.tag == "leaf"){
				    	
				    	if(helpText.activeSelf == true)
				    	{
							helpText.GetComponent<tk2dSprite>().SetSprite(helpSpriteCollection.spriteCollection.GetSpriteIdByName("bud"));
						}
				    	
				    	
				    	soundManager.PlayButtreflySoundWithClick();
				    
				    	remainngMoves -- ;
				    	touchText.text = remainngMoves.ToString();
				    	Vector3 tilePosition = hit.collider.gameObject.transform.position;
				    	
				    	
				    	 // Leaf becomes the prefab at tilesArray[2] at the same position; the help
				    	 // text moves on to the "bud" sprite.
				    	 if(remainngMoves > -1){
				    	 	
				       		Destroy (hit.collider.gameObject);
				       
				       		Instantiate(tilesArray[2],new Vector3(tilePosition.x, tilePosition.y, tilePosition.z),Quaternion.identity);
				       }
				       else if(remainngMoves <0)
				       {
							StartCoroutine(MoveStartFailed());
							
				       }
						
					  						        
				    }else if(hit.collider.tag == "bud"){
				    	
				    	if(helpText.activeSelf == true)
				    	{
							helpText.GetComponent<tk2dSprite>().SetSprite(helpSpriteCollection.spriteCollection.GetSpriteIdByName("flower"));
						}
				    	
				    	soundManager.PlayButtreflySoundWithClick();
				    
				    	remainngMoves -- ;
				    	touchText.text = remainngMoves.ToString();
				    	Vector3 tilePosition = hit.collider.gameObject.transform.position;
				    	
				    	// Bud becomes tilesArray[3], and the help text moves on to "flower".
				    	if(remainngMoves > -1){
				       	Destroy (hit.collider.gameObject);
				       
				       		Instantiate(tilesArray[3],new Vector3(tilePosition.x, tilePosition.y, tilePosition.z),Quaternion.identity);
				       }
				       else if(remainngMoves <0)
				       {
							StartCoroutine(MoveStartFailed());
							
				       }
						
					  						        
				    }else if(hit.collider.tag == "flower"){
				    	
				    	if(helpText.activeSelf == true)
				    	{
							helpText.GetComponent<tk2dSprite>().SetSprite(helpSpriteCollection.spriteCollection.GetSpriteIdByName("butterfly"));
						}
				    	
				    	soundManager.PlayButtreflySoundWithClick();
				    
				    	remainngMoves -- ;
				    	touchText.text = remainngMoves.ToString();
				    	Vector3 tilePosition = hit.collider.gameObject.transform.position;
				    	
				    	// Flower becomes tilesArray[6]. If the new copy's animator is not playing,
				    	// the copy is replaced once by a fresh one.
				    	if(remainngMoves >= 0){
				       	Destroy (hit.collider.gameObject);
				       
				       		GameObject butterflyTile = Instantiate(tilesArray[6],new Vector3(tilePosition.x, tilePosition.y, tilePosition.z),Quaternion.identity) as GameObject;
				       		if(butterflyTile.GetComponent<tk2dSpriteAnimator>().Playing == false)
				       		{
				       			
				       			Debug.Log ("rarae1");
				       			Destroy(butterflyTile.gameObject);
				       			
				       			Instantiate(tilesArray[6],new Vector3(tilePosition.x, tilePosition.y, tilePosition.z),Quaternion.identity);
				       		
				       		}
				       }
				       else if(remainngMoves <0)
				       {
							StartCoroutine(MoveStartFailed());
							
				       }
						
					  						        
				    }
				    	
			     }
		     
		    
		}
	}
	
	
	
	
	
	IEnumerator MoveStartFailed()
	{		
		
		restartLevel.SetActive (false);
		// WaitForSeconds runs on scaled time, so this wait does not advance while timeScale is 0.
		yield return new WaitForSeconds(1);
		// The failed panel slides to the camera-facing position (0, 0, -8.15) over 0.2 s.
		iTween.MoveTo( levelfailed ,iTween.Hash("position",new Vector3(0,0,-8.15f),"time",0.2f));
		
		yield return new WaitForSeconds(0.2f);
		
		Debug.Log ("MoveStartFailed");
		if(bubbleEffect.activeSelf == true){
			bubbleEffect.SetActive (false);
			
		}
		
		 if(!levelFailedSoundPlayed)
        {
            soundManager.PlayLevelFailedSound();
            levelFailedSoundPlayed = true;
        }
		
	}
	
	
	IEnumerator MoveStartLevelComplete()
	{		
		
		restartLevel.SetActive (false);
		quitLevel.SetActive (false);
		yield return new WaitForSeconds(1);
		// Same slide as MoveStartFailed, but for the completion panel, and it closes the quit
		// dialog too.
		iTween.MoveTo( levelCompleted ,iTween.Hash("position",new Vector3(0,0,-8.15f),"time",0.2f));
		
		yield return new WaitForSeconds(0.2f);
		
		Debug.Log ("MoveStartLevelComplete");
		if(bubbleEffect.activeSelf == true){
			bubbleEffect.SetActive (false);
			
		}

		if(!levelClearSoundPlayed)
		{
			soundManager.PlayLevelClearSound();
			levelClearSoundPlayed = true;
		}
	}
	
	
	IEnumerator AwasomeLevelComplete()
	{		
		Debug.Log ("AwasomeLevelComplete");
		restartLevel.SetActive (false);
		quitLevel.SetActive (false);
		yield return new WaitForSeconds(1);
		
		// Slides the final game-over panel into view.
		iTween.MoveTo( gameOver ,iTween.Hash("position",new Vector3(0,0,-8.15f),"time",0.2f));
		
		yield return new WaitForSeconds(0.2f);
		if(bubbleEffect.activeSelf == true){
			bubbleEffect.SetActive (false);
			
		}
	}
	
	void RequestForNewAdd()
	{
		isRefreshingAdds = true;
	}
	
	void LoadGridsData()
	{
		// Grid bounds come from the "bg" renderer, so the layout scales with that sprite's size.
		Vector3 minBounds = GameObject.Find ("bg").renderer.bounds.min;
		Vector3 maxBounds = GameObject.Find ("bg").renderer.bounds.max;
		Vector3 diff = maxBounds - minBounds;
		// The first column center is one tenth of the width in from the left. The first row sits
		// 19% of the height below the top. For width 10, the columns fall at min.x+1, 3, 5, 7 and
		// 9, plus the 0.1 offset.
		float tileX = minBounds.x + diff.x/5 /2;
		float tileY = maxBounds.y - diff.y * 0.19f;

		for(int i =0; i < 30; i++)
		{
			// This is true only for i = 5, 10, 15, 20 and 25, so each row holds five tiles. Each
			// new row moves down 14.72% of the height; for height 10, the sixth row ends 1.9 +
			// 5×1.472 = 9.26 below the top.
			if( (i >4 && i <=5) || (i >9 && i <=10) || (i >14 && i <=15) || (i >19 && i <=20)|| (i >24 && i <=25)){
				
				tileY-=diff.y * 0.0736f * 2f;
				tileX = minBounds.x + diff.x/5 /2;
				
			}
			
			// ReadMyData.tiles must have at least 30 entries, and each one must be a valid index
			// into tilesArray. Tiles are placed 45 units in front of the bg's near z bound.
			GameObject tile = Instantiate(tilesArray[ReadMyData.tiles[i]],new Vector3(tileX + 0.1f, tileY, minBounds.z - 45  ),Quaternion.identity) as GameObject;
			
			
			
			// A placed butterfly tile whose animator is not yet playing is swapped for a fresh
			// tilesArray[6] at the same spot.
			if(tile.gameObject.tag == "butterfly1"){
				if(tile.GetComponent<tk2dSpriteAnimator>().Playing == false)
				{
					Destroy(tile.gameObject);
					Instantiate(tilesArray[6],new Vector3(tileX + 0.1f, tileY, minBounds.z - 45 ),Quaternion.identity);
				}
			}
			
			// Steps one column, a fifth of the bg width, to the right.
			tileX += diff.x/5;
		}
	}
	
	
	void DestroyButterfliesOutsideBg()
	{
		
		
		// Only the x and y bounds matter; depth is ignored.
		Vector3 minBounds = GameObject.Find ("bg").renderer.bounds.min;
		Vector3 maxBounds = GameObject.Find ("bg").renderer.bounds.max;
		
		GameObject[] butterflies = GameObject.FindGameObjectsWithTag("butterfly");
		for(int i = 0; i <butterflies.Length; i++)
		{ 
			
			if(butterflies[i].gameObject.transform.position.x < minBounds.x || butterflies[i].gameObject.transform.position.x > maxBounds.x || butterflies[i].gameObject.transform.position.y < minBounds.y || butterflies[i].gameObject.transform.position.y > maxBounds.y)
			{
				// DestroyImmediate removes each object right away. The CheckFourButterIsAvilable
				// call later in this same Update therefore no longer finds it, which a deferred
				// Destroy would not ensure.
				DestroyImmediate(butterflies[i].gameObject);
			}
			
		}
		
	}
	
	
	

	void FixedUpdate()
	{
		if(isAppearFourButter == true)
		{
			StartCoroutine(AppearFourButter());
			// Clearing the flag right after starting makes one request produce a single burst.
			isAppearFourButter = false;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		Debug.Log (other);
	}
	
	
	IEnumerator AppearFourButter()
	{
		
		Debug.Log ("AppearFourButter");
		// Same four-way burst as FourLineButter, but from a stored position and with 9000-unit
		// forces.
		Vector3 hitPosition = finalDestroyObjPosition;
		
		GameObject upButterfly = Instantiate(butterfly,new Vector3(hitPosition.x,hitPosition.y + 6,hitPosition.z),Quaternion.identity) as GameObject;
		
		
		
		 if(PlayerPrefsX.GetBool("Sound") == false){
		        upButterfly.GetComponent<AudioSource>().mute = true;
		 }
		
		
		GameObject downButterfly = Instantiate(butterfly,new Vector3(hitPosition.x,hitPosition.y - 6,hitPosition.z),Quaternion.identity) as GameObject;
		  if(PlayerPrefsX.GetBool("Sound") == false){
		        downButterfly.GetComponent<AudioSource>().mute = true;
		  }
		GameObject rightButterfly = Instantiate(butterfly,new Vector3(hitPosition.x + 6,hitPosition.y,hitPosition.z),Quaternion.identity) as GameObject;
		if(PlayerPrefsX.GetBool("Sound") == false){
		        rightButterfly.GetComponent<AudioSource>().mute = true;
		 }
		GameObject leftButterfly = Instantiate(butterfly,new Vector3(hitPosition.x - 6,hitPosition.y,hitPosition.z),Quaternion.identity) as GameObject;
		 if(PlayerPrefsX.GetBool("Sound") == false){
		        leftButterfly.GetComponent<AudioSource>().mute = true;
		 }
		

		
		// A force of 9000 on mass 0.5 in one step, at the default 0.02 s fixed step, gives about
		// 360 units/s upward.
		upButterfly.AddComponent<Rigidbody>().useGravity = false;
		upButterfly.rigidbody.mass= 0.5f;
		upButterfly.rigidbody.AddForce(new Vector3(0,9000,0));
		
		
		
		downButterfly.transform.rotation = Quaternion.FromToRotation(Vector3.up,-Vector3.up);
		
		downButterfly.AddComponent<Rigidbody>().useGravity = false;
		downButterfly.rigidbody.mass= 0.5f;
		downButterfly.rigidbody.AddForce(new Vector3(0,-9000,0));
		rightButterfly.transform.rotation = Quaternion.FromToRotation(Vector3.up,Vector3.right);
		rightButterfly.AddComponent<Rigidbody>().useGravity = false;
		rightButterfly.rigidbody.mass= 0.5f;
		rightButterfly.rigidbody.AddForce(new Vector3(9000,0,0));
		
		leftButterfly.transform.rotation = Quaternion.FromToRotation(Vector3.up,-Vector3.right);
		leftButterfly.AddComponent<Rigidbody>().useGravity = false;
		leftButterfly.rigidbody.mass= 0.5f;
		leftButterfly.rigidbody.AddForce(new Vector3(-8000,0,0));

		
		yield return new WaitForSeconds(0.1f);
		
	}
	
	void FourLineButter(GameObject CurrentObject)
	{
		// The tapped object is removed, and four butterflies appear 6 units above, below, right
		// and left of it.
		Vector3 hitPosition = CurrentObject.transform.position;
		Destroy(CurrentObject);
		
		GameObject upButterfly = Instantiate(butterfly,new Vector3(hitPosition.x,hitPosition.y + 6,hitPosition.z),Quaternion.identity) as GameObject;
		
		 if(PlayerPrefsX.GetBool("Sound") == false){
		        upButterfly.GetComponent<AudioSource>().mute = true;
		 }
		
		GameObject downButterfly = Instantiate(butterfly,new Vector3(hitPosition.x,hitPosition.y - 6,hitPosition.z),Quaternion.identity) as GameObject;
		  if(PlayerPrefsX.GetBool("Sound") == false){
		        downButterfly.GetComponent<AudioSource>().mute = true;
		  }
		
		GameObject rightButterfly = Instantiate(butterfly,new Vector3(hitPosition.x + 6,hitPosition.y,hitPosition.z),Quaternion.identity) as GameObject;
		 if(PlayerPrefsX.GetBool("Sound") == false){
		        rightButterfly.GetComponent<AudioSource>().mute = true;
		 }
		
		GameObject leftButterfly = Instantiate(butterfly,new Vector3(hitPosition.x - 6,hitPosition.y,hitPosition.z),Quaternion.identity) as GameObject;
		if(PlayerPrefsX.GetBool("Sound") == false){
		        leftButterfly.GetComponent<AudioSource>().mute = true;
		 }
		
		
		// Gravity is off, so each butterfly keeps flying straight. A force of 10000 on mass 0.5
		// gives about 400 units/s at a 0.02 s fixed step, and DestroyButterfliesOutsideBg removes
		// the butterflies once they leave the bg.
		upButterfly.AddComponent<Rigidbody>().useGravity = false;
		upButterfly.rigidbody.mass= 0.5f;
		upButterfly.rigidbody.AddForce(new Vector3(0,10000,0));
		
		// Rotates each sprite so that its local up points along its direction of travel.
		downButterfly.transform.rotation = Quaternion.FromToRotation(Vector3.up,-Vector3.up);
		
		downButterfly.AddComponent<Rigidbody>().useGravity = false;
		downButterfly.rigidbody.mass= 0.5f;
		downButterfly.rigidbody.AddForce(new Vector3(0,-10000,0));
		rightButterfly.transform.rotation = Quaternion.FromToRotation(Vector3.up,Vector3.right);
		rightButterfly.AddComponent<Rigidbody>().useGravity = false;
		rightButterfly.rigidbody.mass= 0.5f;
		rightButterfly.rigidbody.AddForce(new Vector3(10000,0,0));
		
		leftButterfly.transform.rotation = Quaternion.FromToRotation(Vector3.up,-Vector3.right);
		leftButterfly.AddComponent<Rigidbody>().useGravity = false;
		leftButterfly.rigidbody.mass= 0.5f;
		leftButterfly.rigidbody.AddForce(new Vector3(-10000,0,0));
		
	}
	
	
	void Reload()
	{
		// For levelCounter 2, this loads the data named "level2".
		string newLevel = "level"+ levelCounter;
		ReadMyData.LoadMyData(newLevel);
	}
	

	IEnumerator loadNextLevel() {
		// Waits one second, then reloads this scene. Start then loads the level stored in
		// MyGlobalValue.levelSelected plus one.
		yield return new WaitForSeconds(1f);
		
		Reload ();
		

		Application.LoadLevel (Application.loadedLevel);

	}
	
	bool IsLevelCleared()
	{
		
        
        // Scans every active GameObject in the scene on each call, and stops at the first one with
        // any of the five tags.
        GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
	
        foreach( GameObject go in allObjects) {
      
       		
        	if(go.gameObject.tag == "bud" || go.gameObject.tag == "butterfly1" || go.gameObject.tag == "butterfly2" || go.gameObject.tag == "flower" || go.gameObject.tag == "leaf"){
        		return false;
        		
        	}
        	
        	
    	}
    
    	return true;
	}
	
	
	bool CheckFourButterIsAvilable()
	{
		
		Vector3 minBounds = GameObject.Find ("bg").renderer.bounds.min;
		Vector3 maxBounds = GameObject.Find ("bg").renderer.bounds.max;
		
		GameObject[] butterflies = GameObject.FindGameObjectsWithTag("butterfly");
		for(int i = 0; i <butterflies.Length; i++)
		{ 
			
			// Any butterfly-tagged object passes this test, so the method returns true exactly
			// when at least one such object exists. Loss can therefore trigger only after every
			// flying butterfly has been removed by DestroyButterfliesOutsideBg.
			if(butterflies[i].gameObject.transform.position.x > minBounds.x || butterflies[i].gameObject.transform.position.x < maxBounds.x || butterflies[i].gameObject.transform.position.y > minBounds.y || butterflies[i].gameObject.transform.position.y < maxBounds.y)
			{
				return true;
			}
			
		}
		return false;
	}
	
}
