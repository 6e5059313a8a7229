/*
 * GetByName clears LoadedMusic, then loads the named clip from LevelMusic asynchronously and
 * stores it.
 */
using UnityEngine;
using System.Collections;

public class UnityMusicList : MonoBehaviour {

	public AudioClip LoadedMusic { get; private set; }
	
	public IEnumerator GetByName(string Name){

		LoadedMusic = null;

		ResourceRequest request = Resources.LoadAsync<AudioClip>("LevelMusic/"+Name);
		
		yield return request;
		
		LoadedMusic = request.asset as AudioClip;

	}
}
