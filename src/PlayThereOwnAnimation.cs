/*
 * Plays this object's sprite animation at random intervals. Start plays it once after 0.5 to 1.5
 * seconds. Update then starts StartAnimation whenever the animator is idle and isAnimationPlay is
 * true.
 */
using System;
using UnityEngine;
using System.Collections;

public class PlayThereOwnAnimation : MonoBehaviour
{

	
	public bool isAnimationPlay;

	void Start ()
	{
		StartCoroutine (PlayAtfirst ());
		isAnimationPlay = true;
	}

	

	IEnumerator StartAnimation ()
	{



		// Cleared first so Update starts no second coroutine during the waits. Integer Range
		// excludes its maximum, so the waits are 2 to 7 and then 3 to 4 seconds.
		isAnimationPlay = false;
		yield return new WaitForSeconds (UnityEngine.Random.Range (2, 8));
		this.GetComponent<tk2dSpriteAnimator> ().Play ();

		yield return new WaitForSeconds (UnityEngine.Random.Range (3, 5));
		isAnimationPlay = true;
	}

	IEnumerator PlayAtfirst ()
	{
		yield return new WaitForSeconds (UnityEngine.Random.Range (0.5f, 1.5f));
		this.GetComponent<tk2dSpriteAnimator> ().Play ();
		yield return new WaitForSeconds (UnityEngine.Random.Range (1, 2));
	}

	void Update ()
	{
		if (!this.GetComponent<tk2dSpriteAnimator> ().Playing && isAnimationPlay) {
			StartCoroutine (StartAnimation ());
		}
	}
}
