/*
 * Preloads enemy resources at start; each scene load stops music, unpauses, shows cursor.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{

	public bool IsPractice;

	void Awake()
	{
		Resources.LoadAll("EnemyImages/", typeof(Enemy));

	}

	void OnLevelWasLoaded()
	{
		Game.Music.Stop();
		Time.timeScale = 1;
		Cursor.visible = true;
	}

}
