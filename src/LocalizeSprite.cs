using UnityEngine;

public class LocalizeSprite : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Localize();
	}

	void OnEnable(){
		Localize();
	}

	/// <summary>
	/// Runs on Start and on every enable so a re-enabled sprite picks up the current language.
	/// </summary>
	public void Localize(){


		var sprite = GetComponent<tk2dSprite>();
		var currentSprite = sprite.CurrentSprite.name;
		// A name localized before goes back to its base name, so the suffix is never added twice.
		foreach (Language language in System.Enum.GetValues(typeof(Language)))
			if (currentSprite.EndsWith("_" + language))
				currentSprite = currentSprite.Substring(0, currentSprite.Length - language.ToString().Length - 1);
		var localizedSprite = currentSprite + Game.Language.Suffix;
		// An id of -1 means the collection has no localized sprite, so the base sprite stays.
		if(sprite.Collection.GetSpriteIdByName(localizedSprite)!=-1)
			sprite.SetSprite(localizedSprite);
	}
}
