// Stand-in for the 2D sprite and UI toolkit (tk2d): the members the game scripts call, written from those
// calls. Nothing is drawn; sprites keep their colour, sprite id and the collection they draw from, text
// meshes their text.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;

	/// <summary>
	/// The host's click: fires the events only while the item is enabled and its object active.
	/// </summary>
	public bool Click ()
	{
		if (!enabled || !gameObject.activeInHierarchy)
			return false;
		if (OnClick != null)
			OnClick ();
		if (OnClickUIItem != null)
			OnClickUIItem (this);
		return true;
	}
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color (1, 1, 1, 1);
	public int spriteId;
	public tk2dSpriteCollectionData collection;

	public void SetSprite (int newSpriteId)
	{
		spriteId = newSpriteId;
	}
}

/// <summary>
/// Playing lasts the clip's length of game time after Play.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	public float clipLength = 1f;
	float startTime = float.NegativeInfinity;

	public void Play ()
	{
		startTime = Time.time;
	}

	public bool Playing { get { return Time.time < startTime + clipLength; } }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
}

public class tk2dSpriteCollection
{
	public tk2dSpriteCollectionData spriteCollection;
}

public class tk2dSpriteCollectionData
{
	public string[] spriteNames;

	/// <summary>
	/// The index of the name in the collection, -1 when it is not there.
	/// </summary>
	public int GetSpriteIdByName (string name)
	{
		return Array.IndexOf (spriteNames, name);
	}
}
