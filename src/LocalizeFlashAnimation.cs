/*
 * In Awake, swaps the FlashSprite's current animation for its language-suffixed variant when
 * AnimationList contains one.
 */
using UnityEngine;

public class LocalizeFlashAnimation : MonoBehaviour {

	void Awake () {
		var sprite = GetComponent<FlashSprite>();

		var currentClip = sprite.CurrentAnimation.name;
		var localizedClip = currentClip + Game.Language.Suffix;

		if(sprite.AnimationList.Find(flashAnimation => flashAnimation.name == localizedClip) != null )
			sprite.ChangeAnimation(localizedClip, false, false);
	}
}
