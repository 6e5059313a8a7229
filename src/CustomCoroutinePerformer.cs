using System.Collections;
using UnityEngine;

public static class CustomCoroutinePerformer
{
	/// <summary>
	/// The coroutine lives as long as the performer, not the object that asked for it.
	/// </summary>
	public static void PerformCoroutine(MonoBehaviour performer, IEnumerator coroutine)
	{
		performer.StartCoroutine(coroutine);
	}
}
