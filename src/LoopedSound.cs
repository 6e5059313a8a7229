using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class LoopedSound : MonoBehaviour {

	public float Volume;

	AudioSource _source;


	// Use this for initialization
	void Awake () {
		_source = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {

		// Settings are copied every frame so pitch, volume and mute changes apply at once.
		_source.pitch = Game.Sound.Pitch;
		_source.volume = Game.Sound.GlobalVolume * Volume;
		// Disabling the source when sound is off stops the loop rather than just muting it.
		_source.enabled = Game.Sound.SoundOn;
	}
}
