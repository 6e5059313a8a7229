// Stands in for 2D Toolkit (sprites, sprite animation, UI items, text meshes).
using System;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public string SpriteName;
	[SerializeField] private Color _color = Color.white;

	public tk2dSpriteDefinition CurrentSprite
	{
		// A new name-only definition each call; tk2d returns the collection's stored definition.
		get { return new tk2dSpriteDefinition { name = SpriteName }; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public void SetSprite(string name)
	{
		SpriteName = name;
	}
}

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData : ScriptableObject
{
	public string[] spriteNames = new string[0];

	public int GetSpriteIdByName(string name)
	{
		return Array.IndexOf(spriteNames, name);
	}
}

[Serializable]
public class tk2dSpriteAnimationFrame
{
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name;
	public float fps;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public WrapMode wrapMode;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] Clips = new tk2dSpriteAnimationClip[0];
	public tk2dSpriteAnimationClip DefaultClip;
	public bool playAutomatically;

	public event Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	private tk2dSpriteAnimationClip _clip;
	private float _frame;
	private bool _playing;

	public float ClipFps { get; set; }

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return _clip ?? DefaultClip; }
	}

	public int CurrentFrame
	{
		get { return (int)_frame; }
	}

	void Start()
	{
		if (playAutomatically) Play();
	}

	public void Play()
	{
		Play(DefaultClip, 0, DefaultClip.fps);
	}

	public void Play(string name)
	{
		tk2dSpriteAnimationClip clip = GetClipByName(name);
		Play(clip, 0, clip.fps);
	}

	public void Play(tk2dSpriteAnimationClip clip, float clipStartTime, float overrideFps)
	{
		_clip = clip;
		ClipFps = overrideFps;
		_frame = clipStartTime * overrideFps;
		_playing = true;
	}

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		return Array.Find(Clips, c => c.name == name);
	}

	void Update()
	{
		if (!_playing) return;
		_frame += ClipFps * Time.deltaTime;
		int count = _clip.frames.Length;
		if (_frame < count) return;
		if (_clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
		{
			_frame %= count;
			return;
		}
		_frame = count - 1;
		_playing = false;
		if (AnimationCompleted != null) AnimationCompleted(this, _clip);
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName;

	public void SimulateClick()
	{
		if (enabled && gameObject.activeInHierarchy)
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public tk2dFontData font;
}

public class tk2dFontData : ScriptableObject
{
}
