using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The console host: registers the scenes, loads scene 0 and runs frames while it reads the player's
/// commands, one a line, until quit, the end of input or Application.Quit.
/// </summary>
public static class Program
{
	const string Usage = "commands: click NAME | tap X Y | swipe X1 X2 | key escape | wait S | look | quit";

	static void Main ()
	{
		Scenes.Register ();
		Host.Load (0);
		Console.WriteLine (Usage);
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			string[] word = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length > 0 && word [0] == "quit")
				break;
			bool read;
			try {
				read = word.Length == 0 || Run (word);
			} catch (FormatException) {
				read = false;
			}
			if (!read)
				Console.WriteLine (Usage);
		}
	}

	static float Number (string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static bool Run (string[] word)
	{
		switch (word [0] + " " + word.Length) {
		case "click 2":
			GameObject target = GameObject.Find (word [1]);
			tk2dUIItem item = target ? target.GetComponent<tk2dUIItem> () : null;
			if (item == null || !item.Click ())
				Console.WriteLine ("no active button " + word [1]);
			Host.Frame ();
			return true;
		case "tap 3":
			Host.Press (Number (word [1]), Number (word [2]));
			Host.Release (Number (word [1]), Number (word [2]));
			return true;
		case "swipe 3":
			float x1 = Number (word [1]), x2 = Number (word [2]);
			Host.Press (x1, Host.Height / 2);
			for (int i = 1; i < 8; i++)
				Host.Drag (x1 + (x2 - x1) * i / 8, Host.Height / 2);
			Host.Release (x2, Host.Height / 2);
			return true;
		case "key 2":
			if (word [1] != "escape")
				return false;
			Host.Key (KeyCode.Escape);
			return true;
		case "wait 2":
			Host.Wait (Number (word [1]));
			return true;
		case "look 1":
			Look ();
			Host.Frame ();
			return true;
		}
		return false;
	}

	/// <summary>
	/// One line for each active object that shows something: name, tag, screen pixel, then its text,
	/// the name of the sprite it shows from its collection or, for a sprite not fully opaque, its
	/// alpha. A tap at that pixel lands on it.
	/// </summary>
	static void Look ()
	{
		Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "scene {0} at {1:0.00} s", Scenes.Names [Application.loadedLevel], Time.time));
		Vector3 eye = Camera.main.transform.position;
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType (typeof(GameObject)) as GameObject[]) {
			tk2dSprite sprite = go.GetComponent<tk2dSprite> ();
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh> ();
			if (sprite == null && text == null && go.GetComponent<tk2dUIItem> () == null)
				continue;
			Vector3 p = go.transform.position - eye;
			Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "{0} {1} ({2:0},{3:0}){4}", go.name, go.tag, p.x + Host.Width / 2, p.y + Host.Height / 2, Shown (sprite, text)));
		}
	}

	static string Shown (tk2dSprite sprite, tk2dTextMesh text)
	{
		if (text != null)
			return " \"" + text.text + "\"";
		if (sprite != null && sprite.collection != null)
			return " sprite \"" + sprite.collection.spriteNames [sprite.spriteId] + "\"";
		if (sprite != null && sprite.color.a < 1)
			return string.Format (CultureInfo.InvariantCulture, " alpha {0:0.00}", sprite.color.a);
		return "";
	}
}
