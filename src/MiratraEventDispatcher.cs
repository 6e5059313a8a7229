using System;
using System.Collections.Generic;

/// <summary>
/// The listeners of one GameObject, one multicast delegate per event type. Delegates are immutable,
/// so a handler that adds or removes listeners does not disturb the dispatch in progress.
/// </summary>
public class MiratraEventDispatcher
{
	public delegate void EventDelegate<T>(T e);

	private readonly Dictionary<Type, Delegate> _listeners = new Dictionary<Type, Delegate>();

	public void AddListener<T>(EventDelegate<T> listener)
	{
		Delegate current;
		_listeners.TryGetValue(typeof(T), out current);
		_listeners[typeof(T)] = Delegate.Combine(current, listener);
	}

	public void RemoveListener<T>(EventDelegate<T> listener)
	{
		Delegate current;
		if (_listeners.TryGetValue(typeof(T), out current))
		{
			_listeners[typeof(T)] = Delegate.Remove(current, listener);
		}
	}

	public void Dispatch<T>(T e)
	{
		Delegate current;
		if (_listeners.TryGetValue(typeof(T), out current) && current != null)
		{
			((EventDelegate<T>)current)(e);
		}
	}
}
