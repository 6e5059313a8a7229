/*
 * Plays tk2d clips named Dance plus the movement number, scaling their speed to the BPM, and holds
 * a death clip until Revive replays the current movement.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dSpriteAnimator))]
public class DanceManAnimator : MonoBehaviour 
{
	tk2dSpriteAnimator _animator;
	
	public static DanceManAnimator Main;

	DanceManMovement _currentMovement = DanceManMovement.None;
	public DanceManMovement CurrentMovement
	{
		get
		{
			return _currentMovement;
		}
		set
		{
			if (_currentMovement != value)
			{
				_currentMovement = value;
				Play((int)_currentMovement);
			}
		}
	}
	
	float _bpm;
	public float BPM
	{
		get 
		{
			return _bpm;
		}
		set 
		{
			_bpm = value;

			// A BPM of zero switches to the DanceStand clip.
			if (_bpm == 0) NoAnimation();
			if (_animator.ClipFps > 0.1f)
			{
				_animator.ClipFps = _animator.CurrentClip.fps * _bpm / 60;
			}
		}
	}
	
	void NoAnimation()
	{
		_animator.Play("DanceStand");
	}

	private void Awake()
	{
		Main = this;
		_animator = GetComponent<tk2dSpriteAnimator>();
	}
	
	bool _died = false;
	public void Die()
	{
		_died = true;
		_animator.Play("Dance_died");
	}
	
	public void Revive()
	{
		_died = false;
		Play((int)CurrentMovement);
	}
		
	public void Play (int clipNum) {
		if (_died) return;
		
		if (clipNum == 0)
		{
			// Movement 0 plays Dance7 at 0.001 fps, which keeps it effectively frozen, and the fps
			// check below leaves it that way.
			_animator.Play(_animator.GetClipByName("Dance7"), 0, 0.001f);
		}
		else
		{
			_animator.Play("Dance" + clipNum);
		}
		
		// Clip fps scales by BPM over 60, so a 12 fps clip at 120 BPM plays at 24.
		if (_animator.ClipFps > 0.1f)
		{
			_animator.ClipFps = _animator.CurrentClip.fps * _bpm / 60;
		}	
	}	
}
