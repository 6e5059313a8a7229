using UnityEngine;

/// <summary>
/// The in-app shop; opened with an apology when the money runs short.
/// </summary>
public class InAppShop : MonoBehaviour
{
	public GameObject Oops;

	public void ShowOops()
	{
		Oops.SetActive(true);
	}
}
