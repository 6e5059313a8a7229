using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public AudioSource Source;

	public UnityMusicList MusicList;

	/// <summary>
	/// The current track's length in seconds, 0 without a track.
	/// </summary>
	public float Length
	{
		get { return Source.clip == null ? 0 : Source.clip.length; }
	}

	public void Play(AudioClip clip, bool loop)
	{
		Source.clip = clip;
		Source.loop = loop;
		Source.Play();
	}

	public void Stop()
	{
		Source.Stop();
	}

	void Update()
	{
		// The music slows down and speeds up with the game.
		Source.pitch = Time.timeScale;
	}
}
