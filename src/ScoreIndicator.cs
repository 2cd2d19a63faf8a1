/*
 * Shows the current score in this object's TextMesh by subscribing to Score changes in Start.
 */
using UnityEngine;

public class ScoreIndicator : MonoBehaviour
{
	private GameEventObject<ScoreData> _scoreChanged;
	
	protected void Start()
	{
		_scoreChanged = new GameEventObject<ScoreData>(this, x => 
		{ 
			GetComponent<TextMesh>().text = x.Score.ToString(); 
		});
		
		Score.SubscribeToScoreChanged(_scoreChanged);
	}
}
