using UnityEngine;

public static partial class Scenes
{
	/// <summary>The shop: the ship selector with a button per ship, and the in-app shop.</summary>
	static void ShopScene()
	{
		Obj("Shop");
	}
}
