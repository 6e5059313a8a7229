using UnityEngine;

namespace LevelControllerPackage
{
	/// <summary>
	/// A laser beam; the ship takes a hit while it stands over an object on the "Laser" layer.
	/// </summary>
	public class Laser : MonoBehaviour
	{
	}
}
