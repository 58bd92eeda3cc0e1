// Stand-in for 2D Toolkit (tk2d): sprites, sprite collections, sprite animation, the tk2d camera
// and the touch button. Nothing is drawn: a sprite keeps its color, sprite id and scale and gives
// the bounds of a unit quad; an animator keeps which clip plays; a button sends its message when
// touched.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A sprite collection; a blank one gives each sprite name its own id, in the order the
/// names are first asked for.</summary>
public class tk2dSpriteCollectionData : Object
{
	readonly List<string> spriteNames = new List<string>();

	public int GetSpriteIdByName(string spriteName)
	{
		int id = spriteNames.IndexOf(spriteName);
		if (id >= 0) return id;
		spriteNames.Add(spriteName);
		return spriteNames.Count - 1;
	}
}

public class tk2dSprite : MonoBehaviour
{
	tk2dSpriteCollectionData collection;

	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int spriteId;
	public bool FlipX;
	public int SortingOrder;

	/// <summary>A sprite made in code has no collection; a blank one is made on first read.</summary>
	public tk2dSpriteCollectionData Collection
	{
		get
		{
			if (collection == null) collection = new tk2dSpriteCollectionData();
			return collection;
		}
		set { collection = value; }
	}

	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }

	/// <summary>Local bounds: a unit quad around the origin, times the sprite's scale.</summary>
	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), 0));
	}
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

/// <summary>A library of clips; one made in code is blank.</summary>
public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public tk2dSpriteAnimationClip GetClipByName(string clipName)
	{
		foreach (var clip in clips)
			if (clip != null && clip.name == clipName) return clip;
		return null;
	}
}

/// <summary>Keeps the clip that plays and whether it plays; frames are not stepped.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public tk2dSpriteAnimationClip CurrentClip;
	public bool Playing;

	/// <summary>The library's clip of that name; a blank one of that name when the library lacks
	/// it.</summary>
	public tk2dSpriteAnimationClip GetClipByName(string clipName)
	{
		tk2dSpriteAnimationClip clip = Library != null ? Library.GetClipByName(clipName) : null;
		return clip ?? new tk2dSpriteAnimationClip { name = clipName };
	}

	/// <summary>Plays the current clip again, or the library's first clip.</summary>
	public void Play()
	{
		if (CurrentClip == null && Library != null && Library.clips.Length > 0) CurrentClip = Library.clips[0];
		Playing = true;
	}

	public void Play(string clipName)
	{
		CurrentClip = GetClipByName(clipName);
		Playing = true;
	}

	public void Stop() { Playing = false; }
	public void StopAndResetFrame() { Playing = false; }
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1;
}

/// <summary>On touch down, sends messageNameTD to targetObject, with this button's object when
/// sendObject is set.</summary>
public class tk2dButton : MonoBehaviour
{
	public Camera viewCamera;
	public GameObject targetObject;
	public string messageNameTD;
	public bool sendObject;

	void Awake()
	{
		// The button is touched through a collider; a blank BoxCollider is added if there is none.
		if (collider == null) gameObject.AddComponent<BoxCollider>();
	}

	void OnMouseDown()
	{
		if (targetObject == null || string.IsNullOrEmpty(messageNameTD)) return;
		targetObject.SendMessage(messageNameTD, sendObject ? gameObject : null);
	}
}
