/*
 * Google Play Games bridge kept as a single instance across scene loads. Init configures and
 * activates the platform and, when online, signs in. It always reports completion back to GM,
 * whether online, offline, after a sign-in result or on an exception. Leaderboard display and
 * score submission run only when online, and they sign in first when needed.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PlayService : MonoBehaviour {

    private const string LeaderboardId = "LEADERBOARD_ID_PLACEHOLDER";

    private static PlayService _instance;

    public static PlayService Instance {
        get { return _instance; }
    }

    protected void Awake() {
        // A later duplicate destroys itself, so the first instance stays the shared one.
        if (_instance != null && _instance != this) {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Init() {
        try {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = false;
            PlayGamesPlatform.Activate();
            if (GM.Instance.IsOnline) {
                PlayGamesPlatform.Instance.Authenticate((bool x) => {
                    // Completion is reported before any score is sent, for both success and
                    // failure of sign-in.
                    GM.Instance.PlayServiceInitCompleted();
                    if (x) {
                        SubmitScore(false);
                    }
                });
            }
            else {
                GM.Instance.PlayServiceInitCompleted();
            }
        }
        catch {
            // Any exception during setup still reports completion, so startup is not left waiting
            // on this service.
            GM.Instance.PlayServiceInitCompleted();
        }
    }

    public void ShowLeaderBoard() {
        if (GM.Instance.IsOnline) {
            if (PlayGamesPlatform.Instance.IsAuthenticated()) {
                PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardId);
            }
            else {
                PlayGamesPlatform.Instance.Authenticate((bool x) => {
                    if (x) {
                        // Retries only after a successful sign-in, so a refused sign-in ends the
                        // attempt.
                        ShowLeaderBoard();
                    }
                });
            }
        }
    }

    public void SubmitScore(bool forceSignIn) {
        if (GM.Instance.IsOnline) {
            if (PlayGamesPlatform.Instance.IsAuthenticated()) {
                // Submits the stored high score, not the score of the current run.
                PlayGamesPlatform.Instance.ReportScore(GameSettings.HighScore, LeaderboardId, (bool x) => { });
            }
            else if (forceSignIn) {
                PlayGamesPlatform.Instance.Authenticate((bool x) => {
                    if (x) {
                        // Passes false so a second sign-in prompt is never started from this
                        // callback.
                        SubmitScore(false);
                    }
                });
            }
        }
    }
}
