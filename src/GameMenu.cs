using UnityEngine;

/// <summary>
/// The in-game menus on the "GameGUI" object, shown when a run ends.
/// </summary>
public class GameMenu : MonoBehaviour
{
	public GameObject LevelCompleteMenu;
	public GameObject LevelDemoCompleteMenu;
}
