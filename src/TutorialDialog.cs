using System.Collections;
using UnityEngine;

/// <summary>
/// Types a line letter by letter in real time beside the character image. A tap while typing
/// finishes the line at once; where asked, a further tap completes it.
/// </summary>
public class TutorialDialog : MonoBehaviour
{
	public tk2dTextMesh Text;
	public tk2dSprite Character;
	public GameObject Panel;
	public float CharsPerSecond;

	private string _text;
	private bool _hideOnTap;
	private bool _waitForTap;
	private bool _typed;
	private bool _complete;

	public void Show(string text, TutorialCharacterImage image, bool hideOnTap, bool waitForTap)
	{
		_text = text;
		_hideOnTap = hideOnTap;
		_waitForTap = waitForTap;
		_typed = false;
		_complete = false;
		Panel.SetActive(true);
		Character.SetSprite(image.ToString());
		Text.text = string.Empty;
		StopCoroutine("Type");
		StartCoroutine("Type");
	}

	/// <summary>
	/// Every check follows a yield, so the tap that opened the line neither skips nor completes it.
	/// </summary>
	private IEnumerator Type()
	{
		float shown = 0;
		while (shown < _text.Length)
		{
			yield return null;
			shown = Input.GetMouseButtonDown(0) ? _text.Length : shown + CharsPerSecond * Time.unscaledDeltaTime;
			Text.text = _text.Substring(0, (int)Mathf.Min(shown, _text.Length));
		}
		_typed = true;
		if (_waitForTap)
		{
			do
			{
				yield return null;
			}
			while (!Input.GetMouseButtonDown(0));
		}
		if (_hideOnTap)
		{
			Panel.SetActive(false);
		}
		_complete = true;
	}

	public IEnumerator WaitForType()
	{
		while (!_typed)
		{
			yield return null;
		}
	}

	public IEnumerator WaitForComplete()
	{
		while (!_complete)
		{
			yield return null;
		}
	}

	/// <summary>
	/// The panel hides on the completing step, so hiding and completing coincide.
	/// </summary>
	public IEnumerator WaitForHide()
	{
		return WaitForComplete();
	}
}
