// Stand-in for the iTween tweening script: MoveTo moves an object in a straight line to "position" over
// "time" seconds of game time; a new MoveTo on the same object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from;
	Vector3 to;
	float duration;
	float elapsed;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween> () ?? target.AddComponent<iTween> ();
		tween.from = target.transform.position;
		tween.to = (Vector3)args ["position"];
		tween.duration = Convert.ToSingle (args ["time"]);
		tween.elapsed = 0;
		tween.enabled = true;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Math.Min (1f, elapsed / duration) : 1f;
		transform.position = from + (to - from) * t;
		if (t >= 1f)
			enabled = false;
	}
}
