using System.Collections;
using MiratraTweenEngine;
using UnityEngine;

/// <summary>
/// Fades its sprite out in real time, if it has one, then deactivates its object.
/// </summary>
public class Hideable : MonoBehaviour
{
	public IEnumerator Hide()
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if (sprite != null)
		{
			MiratraTween.TweenAlpha(sprite, new TweenSettings<float> { StartValue = 1f, Duration = 0.3f, IgnoreTimeScale = true });
			float endTime = Time.unscaledTime + 0.3f;
			while (Time.unscaledTime < endTime)
			{
				yield return null;
			}
		}
		gameObject.SetActive(false);
	}
}
