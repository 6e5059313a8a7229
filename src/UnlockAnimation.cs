using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnlockAnimation : MonoBehaviour
{
	/// <summary>
	/// Ships unlocked by a newly beaten difficulty, waiting to be shown.
	/// </summary>
	public static Queue<ShopShip> UnlockList = new Queue<ShopShip>();

	public tk2dSprite Icon;
	public tk2dTextMesh NameText;

	/// <summary>
	/// Shows each queued ship for two seconds, taking it out of the queue, then hides.
	/// </summary>
	private IEnumerator Start()
	{
		while (UnlockList.Count > 0)
		{
			ShopShip ship = UnlockList.Dequeue();
			Icon.SetSprite(ship.IconName);
			NameText.text = ship.ShipName;
			yield return new WaitForSeconds(2);
		}
		gameObject.SetActive(false);
	}
}
