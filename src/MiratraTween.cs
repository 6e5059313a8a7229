/*
 * Runs value tweens from a single hidden runner object. Each public method turns its target,
 * settings, interpolation and setter into a closure through Run, which creates the runner the
 * first time it is needed and keeps it across scene loads. Every frame the runner calls each
 * closure, and a closure that returns false is dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MiratraTweenEngine
{
	/// <summary>
	/// Starts tweens and, as the component of one persistent object, advances them every frame. A
	/// tween stops when its target is destroyed.
	/// </summary>
	public class MiratraTween : MonoBehaviour
	{
		private static MiratraTween _runner;

		private readonly List<Func<bool>> _tweens = new List<Func<bool>>();

		public static void Tween(Component owner, TweenSettings<float> settings)
		{
			Run(owner, settings, Mathf.Lerp, null);
		}

		public static void TweenPosition(Transform target, TweenSettings<Vector3> settings)
		{
			Run(target, settings, Vector3.Lerp, value => target.position = value);
		}

		public static void TweenLocalPosition(Transform target, TweenSettings<Vector3> settings)
		{
			Run(target, settings, Vector3.Lerp, value => target.localPosition = value);
		}

		public static void TweenAlpha(tk2dSprite target, TweenSettings<float> settings)
		{
			Run(target, settings, Mathf.Lerp, value => target.color = target.color.WithAlpha(value));
		}

		/// <summary>
		/// Sets the alpha of every sprite on the object and its children.
		/// </summary>
		public static void TweenAlpha(GameObject target, TweenSettings<float> settings)
		{
			Run(target, settings, Mathf.Lerp, value =>
			{
				foreach (tk2dSprite sprite in target.GetComponentsInChildren<tk2dSprite>())
				{
					sprite.color = sprite.color.WithAlpha(value);
				}
			});
		}

		private static void Run<T>(UnityEngine.Object target, TweenSettings<T> settings, Func<T, T, float, T> lerp, Action<T> set)
		{
			// If OnExecute is null, the combination is just the setter. Tween passes a null
			// setter, so there only OnExecute receives the values.
			Action<T> apply = set + settings.OnExecute;
			EasingFunction easing = settings.Easing ?? Ease.Linear;
			// A negative start time acts as the delay. With Delay 0.5, the closure returns true
			// without applying anything until half a second has built up.
			float time = -settings.Delay;
			int passes = 0;
			bool backwards = false;
			// Prepare shows StartValue at once, even while the delay is still running.
			if (settings.Prepare)
			{
				apply(settings.StartValue);
			}
			if (_runner == null)
			{
				GameObject runnerObject = new GameObject("MiratraTween");
				DontDestroyOnLoad(runnerObject);
				_runner = runnerObject.AddComponent<MiratraTween>();
			}
			_runner._tweens.Add(() =>
			{
				// A destroyed Unity object compares equal to null, which ends its tween.
				if (target == null)
				{
					return false;
				}
				time += settings.IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				if (time < 0f)
				{
					return true;
				}
				// A Duration of 0 or less jumps straight to the end value.
				float progress = settings.Duration > 0f ? Mathf.Min(time / settings.Duration, 1f) : 1f;
				apply(backwards ? lerp(settings.EndValue, settings.StartValue, easing(progress)) : lerp(settings.StartValue, settings.EndValue, easing(progress)));
				if (progress < 1f)
				{
					return true;
				}
				// A LoopCount of -1 repeats forever. Otherwise the tween ends after that many
				// finished passes. Both 0 and 1 stop after the first pass.
				if (settings.LoopCount != -1 && ++passes >= settings.LoopCount)
				{
					return false;
				}
				// Subtracting Duration carries the overshoot into the next pass. PingPong flips
				// the direction on each pass, and other loop types always run forward.
				time -= settings.Duration;
				backwards = settings.LoopType == LoopType.PingPong && !backwards;
				return true;
			});
		}

		/// <summary>
		/// Walks a copy, so a tween started from OnExecute waits for the next frame.
		/// </summary>
		private void Update()
		{
			foreach (Func<bool> tween in _tweens.ToArray())
			{
				if (!tween())
				{
					_tweens.Remove(tween);
				}
			}
		}
	}
}
