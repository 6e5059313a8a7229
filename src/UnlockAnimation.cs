using System.Collections.Generic;
using UnityEngine;

public class UnlockAnimation : MonoBehaviour
{
	/// <summary>
	/// Ships unlocked by a newly beaten difficulty, waiting to be shown.
	/// </summary>
	public static Queue<ShopShip> UnlockList = new Queue<ShopShip>();
}
