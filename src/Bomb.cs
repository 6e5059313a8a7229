/*
 * On Start, clears all bullets through Game.ParticleBullets.DestroyAllBullets(true).
 */
using UnityEngine;

public class Bomb : MonoBehaviour 
{
	private void Start()
	{
		Game.ParticleBullets.DestroyAllBullets(true);
	}
}
