using UnityEngine;

public class OMG : MonoBehaviour {


	FlashSprite omg;

	[SerializeField]
	Vector3 Offset;
	// Use this for initialization
	void Start () {
		// Awake plays the sound before Start fetches the sprite, since Awake runs first.
		omg = GetComponent<FlashSprite>();
	}

	void Awake(){
		Game.Sound.PlaySound(SoundType.GameOMG);
	}

	// Update is called once per frame
	void Update () {
		transform.position = Game.Player.Ship.transform.position + Offset;
		// Once finished the object is hidden at once and destroyed 2.5 seconds later.
		if(omg.Finished()){
			gameObject.SetActive(false);
			Destroy(gameObject, 2.5f);
		}

	}
}
