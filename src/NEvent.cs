using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Events dispatched to a GameObject reach the listeners added on that GameObject. The table holds
/// its GameObjects weakly, so a dropped object takes its listeners with it.
/// </summary>
public static class NEvent
{
	private static readonly ConditionalWeakTable<GameObject, MiratraEventDispatcher> _dispatchers = new ConditionalWeakTable<GameObject, MiratraEventDispatcher>();

	public static void AddListener<T>(GameObject target, MiratraEventDispatcher.EventDelegate<T> listener)
	{
		_dispatchers.GetOrCreateValue(target).AddListener(listener);
	}

	public static void RemoveListener<T>(GameObject target, MiratraEventDispatcher.EventDelegate<T> listener)
	{
		_dispatchers.GetOrCreateValue(target).RemoveListener(listener);
	}

	public static void Dispatch<T>(GameObject target, T e)
	{
		MiratraEventDispatcher dispatcher;
		if (_dispatchers.TryGetValue(target, out dispatcher))
		{
			dispatcher.Dispatch(e);
		}
	}

	public static void Dispatch<T>(Component target, T e)
	{
		Dispatch(target.gameObject, e);
	}
}
