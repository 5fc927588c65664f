using UnityEngine;
using System.Collections;

public class Butterfly3Animation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(PlayAtfirst());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The random 0.3–0.6 s delay keeps several butterflies from flapping in sync.
	/// </summary>
	IEnumerator PlayAtfirst(){
		yield return new WaitForSeconds(Random.Range(0.3f,0.6f));
		GetComponent<tk2dSpriteAnimator>().Play();
	}
}
