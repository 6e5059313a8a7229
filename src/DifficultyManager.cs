using UnityEngine;

public class DifficultyManager : MonoBehaviour
{
	/// <summary>
	/// Multiplies the time scale FocusMenu sets; 1 is normal speed.
	/// </summary>
	public float Speed = 1;
}
