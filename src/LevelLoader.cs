/*
 * Runs scene changes as coroutines on one persistent object: fade the screen in, wait out the fade
 * in real time, stop music, load the scene by name or index, let three frames end, then fade back
 * out. The static entry points route through _main, so the object's Awake must have run before any
 * load.
 */
using System.Collections;
using UnityEngine;

public class LevelLoader : MonoBehaviour
{
	private static LevelLoader _main;

	void Awake()
	{
		_main = this;
		DontDestroyOnLoad(gameObject);
	}

	public static void LoadLevel(string levelName)
	{
		_main.StartCoroutine(ChangeLevel(levelName));
	}

	private static IEnumerator ChangeLevel(string levelName)
	{
		MiratraFader.Instance.FadeIn(0, true);
		yield return _main.StartCoroutine(_main.WaitForRealtime(MiratraFader.Instance.DefaultFadeTime));

		if (Game.Music != null)
		{
			Game.Music.Stop();
		}
		Application.LoadLevel(levelName);
		yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
		MiratraFader.Instance.FadeOut(0, true);
	}

	public static void LoadLevel(int levelNum)
	{
		_main.StartCoroutine(ChangeLevel(levelNum));
	}

	private static IEnumerator ChangeLevel(int levelNum)
	{
		MiratraFader.Instance.FadeIn(0, true);
        yield return _main.StartCoroutine(_main.WaitForRealtime(MiratraFader.Instance.DefaultFadeTime));

		if (Game.Music != null)
		{
			Game.Music.Stop();
		}
		Application.LoadLevel(levelNum);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        MiratraFader.Instance.FadeOut(0, true);
	}

    /// <summary>
    /// Counts unscaled delta time, so the wait still ends when Time.timeScale is 0.
    /// </summary>
    private IEnumerator WaitForRealtime(float seconds)
    {
        float elapsedTime = 0;
        while (elapsedTime < seconds)
        {
            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }
    }
}
