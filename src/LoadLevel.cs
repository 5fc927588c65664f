/*
 * Builds the level-select grid and pages it horizontally. Start creates one button per level under
 * levelsRoot and locks those past MyGlobalValue.levelsUnlocked. Each button's name carries its
 * index to OnLevelSelected, which stores it and loads the game scene. Update turns mouse drags
 * into movement of levelsRoot. On release it picks a page, tweens the root to x = -page * 768 and
 * moves the hover marker to that page's indicator. Awake, OnEnable, Start and BackClicked take the
 * starting page from the saved "levels" value.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour
{
	public LevelSelectData levelSelectData;
	public GameObject[] levelSelectionPageIndicatior;
	public GameObject levelSelectionPageHover;
	Vector2 touchEndPos;
	bool touchStart;
	Vector2 touchStartPos = Vector2.zero;
	bool isSwipe;
	int page;
	float touchStartTime;

	// Use this for initialization
	void Start ()
	{     
		AdMobPlugin.RequestBannerAd(false);
		// Progress is loaded before the buttons are built, so levelsUnlocked decides which buttons
		// show a lock.
		MyGlobalValue.LoadGame();
		loadLevelSelection ();
		UpdateLevelPageSelection ();
	}

	void Awake ()
	{
		int savedLevels = PlayerPrefs.GetInt ("levels");
		// 20 levels per page, so a saved value of 45 opens on page 2. Clamped because only
		// indicators 0..4 exist.
		page = savedLevels / 20;
		if (page >= 4) {
			page = 4;
		}
		UpdateLevelPageSelection ();
	}

	void OnEnable ()
	{
		Debug.Log ("OnEnable");
		UpdateLevelPageSelection ();
		levelSelectData.backItem.OnClick += BackClicked;

	}
	void OnDisable ()
	{
		Debug.Log ("OnDisable");
		UpdateLevelPageSelection ();
		levelSelectData.backItem.OnClick -= BackClicked;

	}

	void BackClicked ()
	{
		Debug.Log ("BackClicked");
		int savedLevels = PlayerPrefs.GetInt ("levels");
		// Only the field is reset here; nothing moves until the next swipe or
		// UpdateLevelPageSelection call.
		page = savedLevels / 20;
		if (page >= 4) {
			page = 4;
		}
	}

		

	void loadLevelSelection ()
	{
		levelSelectData.levelItems = new tk2dUIItem[MyGlobalValue.MAX_LEVELES];
		Vector3 bgMin = GameObject.Find ("bg").renderer.bounds.min;
		Vector3 bgMax = GameObject.Find ("bg").renderer.bounds.max;
		Vector3 bgSize = bgMax - bgMin;
		float x = bgMin.x + bgSize.x * 0.28f;
		float y = bgMax.y - bgSize.y * 0.28f;
		for (int i=0; i<MyGlobalValue.MAX_LEVELES; i++) {
			// Each page holds 20 buttons in 4 columns and 5 rows, 150 units apart, and pages sit
			// 768 units apart. For i = 45: j = 5, page 2, column 1, row 1, so posX = x + 1536 +
			// 150 and posY = y - 150.
			int j = i % 20;
			float posX = x + (i / 20) * 768 + (j % 4) * 150;
			float posY = y - 150 * (j / 4);
			GameObject item = Instantiate (levelSelectData.levelButtonPrefab, new Vector3 (posX, posY, 0), Quaternion.identity) as GameObject;
			item.transform.parent = levelSelectData.levelsRoot.transform;
			levelSelectData.levelItems [i] = item.GetComponent<tk2dUIItem> ();
			// The name is the level index, which OnLevelSelected parses back.
			item.name = "" + i;
			levelSelectData.levelItems [i].OnClickUIItem += OnLevelSelected;
			// An index equal to levelsUnlocked stays open. With levelsUnlocked = 3, buttons 0 to 3
			// are playable and show the numbers 1 to 4.
			if (i > MyGlobalValue.levelsUnlocked) {
				Transform tempObject = levelSelectData.levelItems [i].transform.GetChild (0).Find ("Lock");
				tempObject.gameObject.SetActive (true);
				tempObject = levelSelectData.levelItems [i].transform.GetChild (0).Find ("Text");
				tempObject.gameObject.SetActive (false);
			} else {
				Transform tempParent = levelSelectData.levelItems [i].transform.GetChild (0);
				Transform tempObject = tempParent.Find ("Lock");
				tempObject.gameObject.SetActive (false);
				tempObject = levelSelectData.levelItems [i].transform.GetChild (0).Find ("Text");
				tempObject.GetComponent<tk2dTextMesh> ().text = "" + (i + 1);
				tempObject.gameObject.SetActive (true);
			}
		}

	}
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			touchStart = true;
			touchStartPos.x = Input.mousePosition.x;
			touchStartPos.y = Input.mousePosition.y;
			touchEndPos.x = Input.mousePosition.x;
			touchEndPos.y = Input.mousePosition.y;
			touchStartTime = Time.time;
		}


		if (Input.GetMouseButton (0) && touchStart) {
			// The root follows the drag at twice the pointer's horizontal movement since the last
			// frame, with touchEndPos holding the previous frame's position.
			levelSelectData.levelsRoot.transform.position += new Vector3 ((Input.mousePosition.x - touchEndPos.x) * 2, 0, 0);

			touchEndPos.x = Input.mousePosition.x;
			touchEndPos.y = Input.mousePosition.y;
		}


		if (Input.GetMouseButtonUp (0)) {   

			touchEndPos.x = Input.mousePosition.x;
			touchEndPos.y = Input.mousePosition.y;

			Vector2 swipe = touchEndPos - touchStartPos;
			// A release within half a second counts as a flick when it moves over 20 pixels, while
			// a slower release needs over 100. A quick release of 20 pixels or less starts no
			// tween.
			if ((Time.time - touchStartTime) < .5f) {
				if (swipe.magnitude > 20) {
					touchStart = false;
					if (swipe.x < 0) {
						page++;
						Debug.Log ("Left Swipe");
						if (page >= 4) {
							page = 4;
						}
					} else {
						Debug.Log ("right Swipe " + page);
						if (page >= 4) {
							page = 4;
							Debug.Log ("right Swipe " + page);
						}
						page--;
						if (page <= 0) {
							page = 0;
						}
					}
				
					iTween.MoveTo (levelSelectData.levelsRoot, iTween.Hash ("position", new Vector3 (-page * 768, 0, 0), "time", 1));
					iTween.MoveTo (levelSelectionPageHover, iTween.Hash (
				"position", new Vector3 (levelSelectionPageIndicatior [page].transform.position.x,
					levelSelectionPageIndicatior [page].transform.position.y,
					levelSelectionPageHover.transform.position.z)	
				, "time", .2f));
				}
			} else {
				if (swipe.magnitude > 100) {
					touchStart = false;
					if (swipe.x < 0) {
						page++;
						if (page >= 4) {
							page = 4;
						}
					} else {
						page--;
						if (page <= 0) {
							page = 0;
						}
					}
				}
				// Slow releases always snap, so a short slow drag returns the root to the current
				// page.
				iTween.MoveTo (levelSelectData.levelsRoot, iTween.Hash ("position", new Vector3 (-page * 768, 0, 0), "time", 1));
				iTween.MoveTo (levelSelectionPageHover, iTween.Hash (
			"position", new Vector3 (levelSelectionPageIndicatior [page].transform.position.x,
				levelSelectionPageIndicatior [page].transform.position.y,
				levelSelectionPageHover.transform.position.z)	
			, "time", .2f));
			}
		}
	}


	//Event handler for level selction screen buttons

	void OnLevelSelected (tk2dUIItem item)
	{
		int level = 0;
		// TryParse leaves level at 0 if the name is not a number, and indexes past levelsUnlocked
		// are ignored.
		int.TryParse (item.name, out level);
		Debug.Log ("OnLevelSelected " + item.name);
		if (level > MyGlobalValue.levelsUnlocked) {
			return;
		}
		MyGlobalValue.levelSelected = level;
		
		Application.LoadLevel ("GamePanel");
	}

	void UpdateLevelPageSelection ()
	{
		int savedLevels = PlayerPrefs.GetInt ("levels");
		// Works from a local page computed from the saved value, so the page field is left
		// unchanged.
		int page = savedLevels / 20;
		if (page >= 4) {
			page = 4;
		}

		iTween.MoveTo (levelSelectData.levelsRoot, iTween.Hash ("position", new Vector3 (-page * 768, 0, 0), "time", 1));
		iTween.MoveTo (levelSelectionPageHover, iTween.Hash (
			"position", new Vector3 (levelSelectionPageIndicatior [page].transform.position.x,
				levelSelectionPageIndicatior [page].transform.position.y,
				levelSelectionPageHover.transform.position.z)	
			, "time", .2f));
	}
}
