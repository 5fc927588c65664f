/*
 * When a collider tagged "butterfly" enters this tile's trigger, the tile is swapped for a later
 * prefab in LoadGrid.gridInfo, found by looking up the tile's own tag in that list and stepping
 * forward. Leaf, bud and butterfly1 tiles step one entry and flower steps three; each also plays a
 * sound. A butterfly2 tile is replaced by entry 7 and first spawns four butterflies that fly
 * outward. In every matching case both the butterfly and this tile are destroyed. Start must run
 * first, because it fills the tile and sound-manager references the trigger path uses.
 */
using UnityEngine;
using System.Collections;

public class Distroythis : MonoBehaviour {
	/// <summary>
	/// This component's own GameObject, assigned in Start and read for its tag on each trigger.
	/// </summary>
	GameObject currentObject;
	public GameObject butterfly;
	/// <summary>
	/// Set after the first split so AppearFourButter runs at most once for this tile.
	/// </summary>
	bool isSplitButerfly;
	SoundManager soundManager;
	// Use this for initialization
	void Start () {
		currentObject=gameObject;
	// Found by scene object name; if no object named "SoundManager" exists, Find returns null and
	// this line throws.
	soundManager=GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}
	private int triggerCounter;
	private bool isTriggerAlready;
	/// <summary>
	/// Only the first butterfly's trigger is processed. The flag is set at the start of ProcessCoroutine
	/// when a butterfly touches and never cleared, so later contacts are ignored even if they came from
	/// a different butterfly.
	/// </summary>
	void OnTriggerEnter(Collider other){
		Debug.Log("isTriggerAlready  "+isTriggerAlready);
	
		if(!isTriggerAlready){
			StartCoroutine(ProcessCoroutine(other));
		}
	}
	
	IEnumerator AnimationPlay(){
		yield return new WaitForSeconds(1);
		Debug.Log("AnimationPlay");
		
		
	}
	private	IEnumerator ProcessCoroutine(Collider other) {
		// Only a butterfly contact sets the flag; other colliders leave it false and can still
		// reach this coroutine.
		isTriggerAlready=other.gameObject.tag =="butterfly";
		if(currentObject.gameObject.tag=="leaf"&& other.gameObject.tag =="butterfly") {
			soundManager.PlayButtreflySoundWithoutClick();
			// Example: a leaf whose tag matches gridInfo entry 2 becomes entry 3; an unmatched tag
			// yields 0 and so entry 1.
			int gridNumber=	findGridIndex(gameObject);
			Vector3 position =gameObject.transform.position;
			Destroy(other.gameObject);
			// gridNumber+1 has to be a valid index into gridInfo.
			var nextPrefab = LoadGrid.gridInfo[gridNumber+1]as GameObject;
			GameObject.Instantiate(nextPrefab, position, Quaternion.identity);
			// Destroy takes effect at the end of the frame, so the remaining tag checks still run,
			// but the tags differ and only one branch matches.
			Destroy(gameObject);
		}
		if(currentObject.gameObject.tag=="bud" && other.gameObject.tag =="butterfly"){
			soundManager.PlayButtreflySoundWithoutClick();
			int gridNumber=	findGridIndex(gameObject);
			Vector3 position =gameObject.transform.position;
			Destroy(other.gameObject);
			var nextPrefab = LoadGrid.gridInfo[gridNumber+1]as GameObject;
			GameObject.Instantiate(nextPrefab, position, Quaternion.identity);
			Destroy(gameObject);
		}
		if(currentObject.gameObject.tag=="flower"&& other.gameObject.tag =="butterfly"){
			soundManager.PlayButtreflySoundWithoutClick();
			int gridNumber=	findGridIndex(gameObject);
			Vector3 position =gameObject.transform.position;
			Destroy(other.gameObject);
			// A flower skips ahead three entries, e.g. index 4 becomes entry 7.
			var nextPrefab = LoadGrid.gridInfo[gridNumber+3]as GameObject;
			GameObject.Instantiate(nextPrefab, position, Quaternion.identity);
			Destroy(gameObject);
		}
		if(currentObject.gameObject.tag=="butterfly1"&& other.gameObject.tag =="butterfly"){
			soundManager.PlayButtreflySoundWithoutClick();
			int gridNumber=	findGridIndex(gameObject);
			Vector3 position =gameObject.transform.position;
			Destroy(other.gameObject);
			var nextPrefab = LoadGrid.gridInfo[gridNumber+1]as GameObject;
			GameObject.Instantiate(nextPrefab, position, Quaternion.identity);
			Destroy(gameObject);
		}
		
		if(currentObject.gameObject.tag=="butterfly2"&& other.gameObject.tag =="butterfly"){
			if(!isSplitButerfly){
				// The tile's position is passed by value before the tile is destroyed, so the four
				// butterflies are centred on it.
				StartCoroutine(AppearFourButter(currentObject.gameObject.transform.position));
				isSplitButerfly=true;
			}
			Vector3 position =gameObject.transform.position;
			Destroy(other.gameObject);
			//Grid ID 7
			var nextPrefab = LoadGrid.gridInfo[7]as GameObject;
			// The replacement sits one unit further along z than the destroyed tile.
			GameObject.Instantiate(nextPrefab, new Vector3(position.x,position.y,position.z+1), Quaternion.identity);
			Destroy(gameObject);
		}
		yield return new WaitForSeconds(.01f);
	}
	IEnumerator AppearFourButter(Vector3 hitPosition){
		
		// Each copy starts 6 units from the hit point in its own direction: up, down, right or
		// left.
		GameObject upButterfly= GameObject.Instantiate(butterfly, new Vector3(hitPosition.x,hitPosition.y+6,hitPosition.z), Quaternion.identity)as GameObject;
		// When the saved Sound preference is off, each copy's audio is muted individually.
		if(!PlayerPrefsX.GetBool("Sound")){
			upButterfly.GetComponent<AudioSource>().mute=true;
		}
		GameObject downButterfly= GameObject.Instantiate(butterfly, new Vector3(hitPosition.x,hitPosition.y-6,hitPosition.z), Quaternion.identity)as GameObject;
		if(!PlayerPrefsX.GetBool("Sound")){
			downButterfly.GetComponent<AudioSource>().mute=true;
		}
		GameObject rightButterfly= GameObject.Instantiate(butterfly, new Vector3(hitPosition.x+6,hitPosition.y,hitPosition.z), Quaternion.identity)as GameObject;
		if(!PlayerPrefsX.GetBool("Sound")){
			rightButterfly.GetComponent<AudioSource>().mute=true;
		}
		GameObject leftButterfly= GameObject.Instantiate(butterfly, new Vector3(hitPosition.x-6,hitPosition.y,hitPosition.z), Quaternion.identity)as GameObject;
		if(!PlayerPrefsX.GetBool("Sound")){
			leftButterfly.GetComponent<AudioSource>().mute=true;
		}
		
		
		
		// Gravity is off, so the 10000 force along one axis is the only push on each 0.5-mass
		// body.
		upButterfly.AddComponent<Rigidbody>().useGravity=false;
		upButterfly.rigidbody.mass=.5f;
		upButterfly.rigidbody.AddForce(new Vector3(0, 10000, 0));
		
		// FromToRotation turns the copy's up axis to face its flight direction; the upward copy
		// needs no rotation.
		downButterfly.transform.rotation  = Quaternion.FromToRotation(Vector3.up, Vector3.down);
		downButterfly.AddComponent<Rigidbody>().useGravity=false;
		downButterfly.rigidbody.mass=.5f;
		downButterfly.rigidbody.AddForce(new Vector3(0, -10000, 0));
		
		rightButterfly.transform.rotation  = Quaternion.FromToRotation(Vector3.up, Vector3.right);
		rightButterfly.AddComponent<Rigidbody>().useGravity=false;
		rightButterfly.rigidbody.mass=.5f;
		rightButterfly.rigidbody.AddForce(new Vector3(10000, 0, 0));
		
		
		leftButterfly.transform.rotation  = Quaternion.FromToRotation(Vector3.up, Vector3.left);
		leftButterfly.AddComponent<Rigidbody>().useGravity=false;
		leftButterfly.rigidbody.mass=.5f;
		leftButterfly.rigidbody.AddForce(new Vector3(-10000, 0, 0));
		
		yield return new WaitForSeconds(0.01f);
	}
	/// <summary>
	/// Returns the index of the first gridInfo entry whose tag matches, or 0 if none matches.
	/// </summary>
	int   findGridIndex(GameObject tile){
		int gridIndex = 0;
		// Position in gridInfo is the index, so tags should be unique for the first match to be
		// the right entry.
		foreach (GameObject prefab in LoadGrid.gridInfo){
			if(prefab.gameObject.tag ==tile.gameObject.tag){
				return gridIndex;
			}
			gridIndex++;
		}
		// A miss returns the same 0 as a match on the first entry.
		return 0;
	}
}
