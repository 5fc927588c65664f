using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is global state: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the program's own scenes as the console start does, on a fresh prefs file.
/// </summary>
static class Game
{
	public static string Start (int scene, int level = 0, string prefs = "")
	{
		string path = Path.GetTempFileName ();
		File.WriteAllText (path, prefs);
		MyGlobalValue.levelSelected = level;
		return Restart (scene, path);
	}

	/// <summary>
	/// Starts the scene as a new run of the program would, on the prefs file an earlier run left.
	/// </summary>
	public static string Restart (int scene, string prefsPath)
	{
		Host.Reset ();
		Host.prefsPath = prefsPath;
		Scenes.Register ();
		MyGlobalValue.music = MyGlobalValue.sound = true;
		MyGlobalValue.isSelectLevel = false;
		LoadGrid.isAppearFourButter = false;
		Host.Load (scene);
		Host.Frame ();
		return prefsPath;
	}

	public static T Get<T> (string name) where T : Component
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	public static void Click (string name)
	{
		Assert.True (Get<tk2dUIItem> (name).Click ());
		Host.Frame ();
	}

	public static Vector3 Pixel (int row, int column)
	{
		return new Vector3 (76.9f + 153.6f * column, 829.44f - 150.7264f * row, 0);
	}

	public static void Tap (Vector3 pixel)
	{
		Host.Press (pixel.x, pixel.y);
		Host.Release (pixel.x, pixel.y);
	}

	public static void Tap (GameObject tile)
	{
		Tap (tile.transform.position + new Vector3 (Host.Width / 2, Host.Height / 2, 0));
	}

	/// <summary>
	/// The tag of the tile that a tap at that cell lands on, "none" for an empty cell.
	/// </summary>
	public static string TagAt (int row, int column)
	{
		RaycastHit hit;
		return Physics.Raycast (Camera.main.ScreenPointToRay (Pixel (row, column)), out hit, 500) ? hit.collider.tag : "none";
	}

	public static int Count (string tag)
	{
		return GameObject.FindGameObjectsWithTag (tag).Length;
	}

	/// <summary>
	/// Plays a plus of four butterfly1 around a butterfly2: the centre, then the top and the left, whose
	/// bursts set off the bottom and the right.
	/// </summary>
	public static void SolvePlus ()
	{
		Tap (GameObject.FindGameObjectsWithTag ("butterfly2") [0]);
		Host.Wait (1f);
		GameObject[] tiles = GameObject.FindGameObjectsWithTag ("butterfly2");
		System.Array.Sort (tiles, (a, b) => b.transform.position.y.CompareTo (a.transform.position.y));
		Tap (tiles [0]);
		Host.Wait (1.5f);
		Tap (GameObject.FindGameObjectsWithTag ("butterfly2") [0]);
		Host.Wait (2f);
	}
}
