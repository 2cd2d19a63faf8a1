/*
 * Keeps the current round's score and notifies subscribers of each change. Player.Awake calls
 * Init, which resets the score, unblocks scoring and clears subscribers. Player.Die saves the high
 * score and then blocks scoring. Subscribers are matched by owner for removal and replacement.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Score
{
	private static int _current;
	
	private static List<GameEventObject<ScoreData>> _eventObjects;
	
	private static bool _blocked;
	
	static Score()
	{
		_eventObjects = new List<GameEventObject<ScoreData>>();

		_current = 0;
	}
	
	public static int Current
	{
		get
		{
			return _current;
		}
	}
	
	public static void PublishScore()
	{
		if (_current > GameSettings.HighScore)
		{
			GameSettings.HighScore = _current;
		}
	}
	
	public static void AddScore(int s)
	{
		// After Block, such as after death, added points are ignored.
		if (!_blocked)
		{
			// At 999 or more, the score is pinned to 999 and the player dies. For example, 998 + 5
			// first becomes 1003, and the next call clamps it to 999.
			if (_current >= 999)
			{
				_current = 999;
				NotifySubscribers();
				Player.Die();
			}
			else
			{
				_current += s;
				NotifySubscribers();
			}
		}
	}

	public static void Init()
	{
		_eventObjects.Clear();
		_current = 0;
		_blocked = false;
	}
	
	public static void SubscribeToScoreChanged(GameEventObject<ScoreData> eventObject)
	{
		_eventObjects.Add(eventObject);
	}
	
	public static void UnsubscribeFromScoreChanged(MonoBehaviour owner)
	{
		// Removes every entry owned by owner.
		_eventObjects.RemoveAll(x => x.IsMyParent(owner));
	}
	
	public static bool IsSubscribed(object owner)
	{
		return _eventObjects.Exists(x => x.IsMyParent(owner));
	}
	
	private static void NotifySubscribers()
	{
		if (_eventObjects.Count == 0)
		{
			return;
		}
		
		ScoreData data = new ScoreData() { Score = _current };
		
		_eventObjects.ForEach(x =>
		{
			// Skips entries whose owner or callback is null.
			if (x.IsAlive())
			{
				x.Run(data);
			}
		});
	}
	
	public static void UpdateSubscription(GameEventObject<ScoreData> scoreEvent)
	{
		// Replaces every entry with the same owner, so each owner keeps a single subscription.
		_eventObjects.RemoveAll(x => x.IsMyBrother(scoreEvent));
		_eventObjects.Add(scoreEvent);
	}
	
	public static void Block()
	{
		_blocked = true;
	}
}

public class ScoreData
{
	public int Score
	{
		get;
		set;
	}
}
