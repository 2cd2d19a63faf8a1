/*
 * Pairs a callback with the object that owns it, so that a subscriber list can run the callback
 * and find or replace entries by owner.
 */
using UnityEngine;
using System;

public class GameEventObject<T>
{
	private object _parent;
	
	private Action<T> _eventAction;
	
	public GameEventObject(object parent, Action<T> a)
	{
		_parent = parent;
		_eventAction = a;
	}
	
	public bool IsAlive()
	{
		return _parent != null && _eventAction != null;
	}
	
	public void Run(T data)
	{
		_eventAction(data);
	}
	
	public bool IsMyParent(object owner)
	{
		return _parent == owner;
	}
	
	/// <summary>
	/// Two entries count as brothers when they share the same owner.
	/// </summary>
	public bool IsMyBrother(GameEventObject<T> o)
	{
		return _parent == o._parent;
	}
}
