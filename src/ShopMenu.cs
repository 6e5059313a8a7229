/*
 * Holds a reference to the in-app shop's GameObject for the shop menu.
 */
using UnityEngine;

public class ShopMenu : MonoBehaviour
{
	public GameObject InAppShop;
}
