using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays CurrentAnimation once at FPS frames a second, backwards when FPS is negative, and holds
/// the end frame.
/// </summary>
public class FlashSprite : MonoBehaviour
{
	public List<FlashAnimation> AnimationList;
	public float FPS;

	private FlashAnimation _currentAnimation;
	private float _frame;

	public FlashAnimation CurrentAnimation
	{
		get
		{
			if (_currentAnimation == null)
			{
				_currentAnimation = AnimationList[0];
			}
			return _currentAnimation;
		}
	}

	public int CurrentFrame
	{
		set { _frame = value; }
	}

	public bool Finished()
	{
		return FPS < 0f ? _frame <= 0f : _frame >= CurrentAnimation.FrameCount - 1;
	}

	public void ChangeAnimation(string name, bool keepFrame, bool keepVariants)
	{
		_currentAnimation = AnimationList.Find(flashAnimation => flashAnimation.name == name);
		if (!keepFrame)
		{
			_frame = 0f;
		}
	}

	/// <summary>
	/// Chooses which image of a named symbol the animation shows; no renderer here shows it.
	/// </summary>
	public void SetVariant(string symbol, int index)
	{
	}

	private void Update()
	{
		_frame = Mathf.Max(0f, Mathf.Min(_frame + FPS * Time.deltaTime, CurrentAnimation.FrameCount - 1));
	}
}
