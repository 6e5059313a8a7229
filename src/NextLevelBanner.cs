/*
 * Shows the current level's banner, then removes itself: Start picks author and song variants by
 * CurrentLevel, slides the stage in, plays forward for 3 seconds, sets FPS to -60 while the stage
 * slides out, and destroys the object 1.7 seconds later.
 */
using UnityEngine;
using System.Collections;
using MiratraTweenEngine;

public class NextLevelBanner : MonoBehaviour {

	FlashSprite sprite;

	[SerializeField]
	int[] Authors;

	[SerializeField]
	int[] Songs;

	[SerializeField]
	tk2dSprite StageSprite;

	IEnumerator Start () {
		sprite = this.GetComponent<FlashSprite>();
		// Avatar and name both come from Authors, and both arrays need an entry at CurrentLevel.
		sprite.SetVariant("sma_avatar", Authors[Game.Level.CurrentLevel]);
		sprite.SetVariant("sma_name", Authors[Game.Level.CurrentLevel]);
		sprite.SetVariant("sma_song", Songs[Game.Level.CurrentLevel]);
		StageSprite.SetSprite("sma_stage_v" + Game.Level.CurrentLevel);
		ShowStage();
		sprite.FPS = 60f;
		sprite.CurrentFrame = 0;
		yield return new WaitForSeconds(3f);
		sprite.FPS = -60f;
		HideStage();
		yield return new WaitForSeconds(1.7f);

		Destroy(gameObject);
		yield break;
	}

	void HideStage(){
		MiratraTween.TweenLocalPosition(StageSprite.transform, new TweenSettings<Vector3>(){
			StartValue = StageSprite.transform.localPosition,
			EndValue = StageSprite.transform.localPosition + Vector3.left * 50, 
			Duration = 0.5f, 
			Easing = Ease.OutQuad,
			Prepare = true
		});
		MiratraTween.TweenAlpha(StageSprite,	new TweenSettings<float>(){
			StartValue = 1.0f, 
			Duration = 0.5f, 
			Prepare = true
		});
	}
	
	void ShowStage(){
		// Starts 50 units left of the current position and returns to it after a 0.5 second delay.
		MiratraTween.TweenLocalPosition(StageSprite.transform, new TweenSettings<Vector3>(){
			StartValue = StageSprite.transform.localPosition + Vector3.left * 50, 
			EndValue = StageSprite.transform.localPosition + Vector3.zero,
			Duration = 0.5f, 
			Delay=0.5f, 
			Easing = Ease.OutQuad,
			Prepare = true
		});
		MiratraTween.TweenAlpha(StageSprite,	new TweenSettings<float>(){
			EndValue = 1.0f, 
			Duration = 0.5f, 
			Delay=0.5f, 
			Prepare = true
		});
	}
}
