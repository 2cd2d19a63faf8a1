/*
 * Static difficulty scale driven by score events. A factor starts at 1.5, and every score event
 * adds the current increment, capped at 3.0. At certain exact scores the increment is recomputed
 * to steer the factor toward a new target. Game speeds and the spawn interval are all derived from
 * this factor.
 */
using System;

public class GameDifficulty {

    /// <summary>
    /// A fixed owner object identifies this subscription, so repeated Resets update one
    /// subscription instead of adding more.
    /// </summary>
    private static object _owner = new object();
    private static float _factorChange;
    private static float _factor;
    private static GameEventObject<ScoreData> _scoreEvent;
    private static Action<ScoreData> _scoreAction;

    public static void Reset() {
        Init();
    }

    private static void Init() {
        _factorChange = 0;
        _factor = 1.5f;
        // The handler is rebuilt on each Reset and passed in through a new event object.
        _scoreAction = (x) => {
            UpdateDifficulty(x.Score);
        };
        _scoreEvent = new GameEventObject<ScoreData>(_owner, _scoreAction);
        if (!Score.IsSubscribed(_owner)) {
            Score.SubscribeToScoreChanged(_scoreEvent);
        }
        else {
            Score.UpdateSubscription(_scoreEvent);
        }
    }

    private static void UpdateDifficulty(int score) {
        
        // Only exact scores match, so a score that jumps past a threshold leaves the increment
        // unchanged.
        switch (score) {
            case 25:
                // Example: with the factor at 1.5 at score 25, the increment becomes (1.6 - 1.5) /
                // 25 = 0.004 per score event.
                _factorChange = (1.6f - _factor) / 25.0f;
                break;
            case 50:
                _factorChange = (1.7f - _factor) / 50.0f;
                break;
            case 100:
                _factorChange = (1.8f - _factor) / 50.0f;
                break;
            case 150:
                _factorChange = (2.0f - _factor) / 100.0f;
                break;
            case 250:
                _factorChange = (3.0f - _factor) / 250.0f;
                break;
        }

        // Runs on every score event, including those that hit no threshold, so the factor keeps
        // rising by the last increment.
        UpdateFactor();
    }

    private static void UpdateFactor() {
        _factor += _factorChange;
        if (_factor > 3.0f) {
            _factor = 3.0f;
        }
    }
    
    public static float EnemySpeed {
        // Enemy speed is 3.0 at the start and 6.0 at the cap.
        get { return _factor * 2.0f;  }
    }

    public static float FriendSpeed {
        get { return _factor * 2.0f ; }
    }

    public static float PlayerSpeed {
        get { return _factor * 2.0f * 3.0f; }
    }
    
    public static float BulletSpeed {
        get { return _factor * 20.0f; }
    }

    public static float EmitterInterval {
        // The interval is 1.5 / factor, which is 1.0 second at the start and 0.5 seconds at the
        // cap.
        get { return 1.0f/_factor * 1.5f;}
    }
}
