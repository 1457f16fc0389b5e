// Stand-in for 2D Toolkit (tk2d): sprites, sliced and animated sprites, text meshes, UI scroll areas and
// layouts. They hold the values the game sets (sprite name, text, scale, colour, layout items, scroll
// value); nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public class tk2dSpriteCollectionSize
{
	public static tk2dSpriteCollectionSize ForTk2dCamera()
	{
		return new tk2dSpriteCollectionSize();
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	// Sprite names get ids in the order they are first asked for, the same ids for every collection.
	static List<string> _spriteNames = new List<string>();

	public tk2dSpriteCollectionData Collection;
	public Vector3 scale = new Vector3(1f, 1f, 1f);
	public Color color = new Color(1f, 1f, 1f, 1f);
	public string CurrentSpriteName;
	int _spriteId;

	public int spriteId
	{
		get { return _spriteId; }
		set
		{
			_spriteId = value;
			if (value >= 0 && value < _spriteNames.Count)
			{
				CurrentSpriteName = _spriteNames[value];
			}
		}
	}

	public int GetSpriteIdByName(string name)
	{
		int id = _spriteNames.IndexOf(name);
		if (id < 0)
		{
			id = _spriteNames.Count;
			_spriteNames.Add(name);
		}
		return id;
	}

	public void SetSprite(string spriteName)
	{
		spriteId = GetSpriteIdByName(spriteName);
	}

	public void MakePixelPerfect()
	{
	}
}

public class tk2dSprite : tk2dBaseSprite
{
	// A new object "Sprite" with a sprite whose collection sits on its own object, as in tk2d.
	public static GameObject CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
	{
		GameObject go = new GameObject("Sprite");
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.Collection = new GameObject("SpriteCollection").AddComponent<tk2dSpriteCollectionData>();
		return go;
	}
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	static List<string> _clipNames = new List<string>();

	public AnimationCompleteDelegate animationCompleteDelegate;
	int _clipId;
	float _playTime;
	bool _playing;

	// Records the clip; it ends in the next frame, when animationCompleteDelegate is called.
	public void Play(string name)
	{
		_clipId = _clipNames.IndexOf(name);
		if (_clipId < 0)
		{
			_clipId = _clipNames.Count;
			_clipNames.Add(name);
		}
		_playTime = Time.time;
		_playing = true;
	}

	void Update()
	{
		if (_playing && Time.time > _playTime)
		{
			_playing = false;
			if (animationCompleteDelegate != null)
			{
				animationCompleteDelegate(this, _clipId);
			}
		}
	}
}

public class tk2dSpriteAnimation : MonoBehaviour
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
}

public class tk2dSpriteAnimationClip
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Vector3 scale = new Vector3(1f, 1f, 1f);
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class tk2dCameraAnchor : MonoBehaviour
{
}

public class tk2dUIItem : MonoBehaviour
{
}

public class tk2dUILayoutItem
{
	public bool fixedSize;
	public tk2dUILayout layout;
	public GameObject gameObj;

	public static tk2dUILayoutItem FixedSizeLayoutItem()
	{
		tk2dUILayoutItem item = new tk2dUILayoutItem();
		item.fixedSize = true;
		return item;
	}
}

public class tk2dUILayout : MonoBehaviour
{
	public List<tk2dUILayoutItem> layoutItems = new List<tk2dUILayoutItem>();

	public int ItemCount
	{
		get { return layoutItems.Count; }
	}

	// Puts the layout's object under this one and lists it.
	public void AddLayout(tk2dUILayout layout, tk2dUILayoutItem item)
	{
		AddLayoutAtIndex(layout, item, layoutItems.Count);
	}

	public void AddLayoutAtIndex(tk2dUILayout layout, tk2dUILayoutItem item, int index)
	{
		item.layout = layout;
		item.gameObj = layout.gameObject;
		layoutItems.Insert(index, item);
		layout.transform.parent = transform;
		Refresh();
	}

	// Nothing is drawn, so the items keep the positions the game gives them.
	public void Refresh()
	{
	}
}

public class tk2dUILayoutContainerSizer : tk2dUILayout
{
	public float spacing;
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float ContentLength;
	public float VisibleAreaLength;
	// Raised when Value changes.
	public event Action<tk2dUIScrollableArea> OnScroll;

	GameObject _contentContainer;
	tk2dUILayout _contentLayoutContainer;
	float _value;
	bool _dragging;
	float _dragY;
	float _dragValue;

	// How far the area is scrolled, 0 to 1: the content sits that part of (ContentLength -
	// VisibleAreaLength) up.
	public float Value
	{
		get { return _value; }
		set
		{
			value = Math.Max(0f, Math.Min(1f, value));
			Transform content = contentContainer.transform;
			content.localPosition = new Vector3(content.localPosition.x, value * (ContentLength - VisibleAreaLength), content.localPosition.z);
			if (value != _value)
			{
				_value = value;
				if (OnScroll != null)
				{
					OnScroll(this);
				}
			}
		}
	}

	// A press, drag and release (screen pixels = world units) drags the content from where it is.
	// Nothing is laid out to hit, so every active area with something to scroll takes the drag.
	void Update()
	{
		float length = ContentLength - VisibleAreaLength;
		if (length <= 0f)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			_dragging = true;
			_dragY = Input.mousePosition.y;
			_dragValue = contentContainer.transform.localPosition.y / length;
		}
		else if (_dragging)
		{
			if (Input.mousePosition.y != _dragY)
			{
				Value = _dragValue + (Input.mousePosition.y - _dragY) / length;
			}
			_dragging = !Input.GetMouseButtonUp(0);
		}
	}

	// The scene holds no layout, so the content object and its layout are made when first asked for.
	public GameObject contentContainer
	{
		get
		{
			if (_contentContainer == null)
			{
				_contentContainer = new GameObject("Content");
				_contentContainer.transform.parent = transform;
			}
			return _contentContainer;
		}
		set { _contentContainer = value; }
	}

	public tk2dUILayout ContentLayoutContainer
	{
		get
		{
			if (_contentLayoutContainer == null)
			{
				_contentLayoutContainer = contentContainer.GetComponent<tk2dUILayout>();
				if (_contentLayoutContainer == null)
				{
					_contentLayoutContainer = contentContainer.AddComponent<tk2dUILayout>();
				}
			}
			return _contentLayoutContainer;
		}
		set { _contentLayoutContainer = value; }
	}
}
