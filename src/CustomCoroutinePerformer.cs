using System.Collections;
using UnityEngine;

public static class CustomCoroutinePerformer
{
	/// <summary>
	/// The coroutine lives as long as the performer, not the object that asked for it.
	/// </summary>
	public static Coroutine PerformCoroutine(MonoBehaviour performer, IEnumerator coroutine)
	{
		return performer.StartCoroutine(coroutine);
	}
}
