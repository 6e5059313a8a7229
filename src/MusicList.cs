/*
 * Holds a list of music AudioClips set in the Inspector, with no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicList : MonoBehaviour 
{
	public List<AudioClip> Music;	
}
