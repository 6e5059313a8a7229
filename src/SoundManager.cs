using UnityEngine;

[System.Serializable]
public class SoundCollection
{
	public SoundCollectionType Type;
	public float Volume;
}

[RequireComponent(typeof(AudioSource))]
public class Sound : MonoBehaviour
{
	[SerializeField]
	float _volume;
	public float Volume
	{
		get { return _volume; }
		set
		{
			_volume = value;
			UpdateVolume();
		}
	}

	[SerializeField]
	SoundCollectionType _collectionType;
	public SoundCollectionType CollectionType { get { return _collectionType; } }

	[SerializeField]
	SoundType _type;
	public SoundType Type { get { return _type; } }

	public AudioSource Source { get; private set; }

	/// <summary>
	/// Only assignable from outside; this class is the only reader.
	/// </summary>
	public SoundCollection SoundCollection { private get; set; }

	void Awake(){
		Source = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Sets the source's volume to this sound's, its collection's and the global volume multiplied.
	/// </summary>
	public void UpdateVolume(){
		Source.volume = Volume * SoundCollection.Volume * Game.Sound.GlobalVolume;
	}
}

/// <summary>
/// Plays the Sound children of the Game object by type, each at its collection's volume.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public SoundCollection[] Collections;

	public float GlobalVolume = 1;

	public bool SoundOn = true;

	private Sound[] _sounds;

	/// <summary>
	/// Follows the time scale, so looped sounds slow down with the game.
	/// </summary>
	public float Pitch
	{
		get { return Time.timeScale; }
	}

	void Awake()
	{
		_sounds = GetComponentsInChildren<Sound>(true);
		foreach (Sound sound in _sounds)
		{
			sound.SoundCollection = System.Array.Find(Collections, collection => collection.Type == sound.CollectionType);
		}
	}

	public void PlaySound(SoundType type)
	{
		if (!SoundOn)
		{
			return;
		}
		foreach (Sound sound in _sounds)
		{
			if (sound.Type == type)
			{
				sound.UpdateVolume();
				sound.Source.PlayOneShot(sound.Source.clip);
			}
		}
	}

	public void PlayRandomSound(params SoundType[] types)
	{
		PlaySound(types[Random.Range(0, types.Length)]);
	}
}
