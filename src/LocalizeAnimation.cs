/*
 * Plays the current language's suffixed variant of the animator's current clip when that clip
 * exists, otherwise keeps the clip.
 */
using UnityEngine;

public class LocalizeAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		var anim = GetComponent<tk2dSpriteAnimator>();

		var currentClip = anim.CurrentClip.name;
		Debug.Log(currentClip);
		var localizedClip = currentClip + Game.Language.Suffix;
		Debug.Log(localizedClip);
		if(anim.GetClipByName(localizedClip)!=null)
			anim.Play(localizedClip);
	}
}
