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

	public AudioSource Source { get; private set; }

	/// <summary>
	/// Only assignable from outside; this class is the only reader.
	/// </summary>
	public SoundCollection SoundCollection { private get; set; }

	void Awake(){
		Source = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Volume's setter calls this, but the body is empty, so setting Volume changes no audio.
	/// </summary>
	public void UpdateVolume(){
	}
}
