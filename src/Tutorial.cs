using UnityEngine;

/// <summary>
/// Runs the tutorial stages one after another, then marks the first play done and loads the game.
/// </summary>
public class Tutorial : MonoBehaviour
{
	public static Tutorial Main;
	public static TutorialDialog Dialog;
	public static bool IsTutorialSkiped;

	[SerializeField]
	private TutorialDialog _dialog;
	[SerializeField]
	private GameObject[] _stages;
	private int _stage;

	public bool IsShooting { get; set; }

	private void Awake()
	{
		Main = this;
		Dialog = _dialog;
		Game.Tutorial = this;
	}

	/// <summary>
	/// The focus menu stays hidden until a stage shows it.
	/// </summary>
	private void Start()
	{
		Game.Player.Focus.gameObject.SetActive(false);
		_stages[0].SetActive(true);
	}

	/// <summary>
	/// Cleared only here, so FocusMenu still sees a tutorial during the fade to the game scene.
	/// </summary>
	private void OnDestroy()
	{
		Game.Tutorial = null;
	}

	public static void ShowDialog(string text, TutorialCharacterImage image, bool hideOnTap, bool waitForTap)
	{
		Dialog.Show(text, image, hideOnTap, waitForTap);
	}

	public void GoToNextStage()
	{
		_stages[_stage].SetActive(false);
		_stage++;
		if (_stage < _stages.Length)
		{
			_stages[_stage].SetActive(true);
		}
		else
		{
			Complete();
		}
	}

	public void Complete()
	{
		Game.Level.FirstTimePlay = false;
		LevelLoader.LoadLevel("Game");
	}
}
