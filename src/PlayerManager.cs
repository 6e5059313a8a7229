using UnityEngine;

/// <summary>
/// The current stage's ship, health and focus menu; each registers itself when it wakes or starts.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public PlayerShip Ship { get; set; }

	public PlayerHealth Health { get; set; }

	public FocusMenu Focus { get; set; }
}
