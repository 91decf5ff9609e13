/*
 * Keeps one lazily created instance that sends three best values (endless distance, super score
 * and level) to Unity's Social leaderboards. Each value has its own cached "highest posted"
 * number, and a post is sent only when the new value is strictly greater than that cache. The
 * constructor seeds all three caches from DataCtrl. Showing the leaderboard or achievement UI
 * needs the local user to be signed in; otherwise it calls Authenticate. The sign-in callback logs
 * the user details and then tries all three posts, and each post still applies its own check.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class ELVOFENGameManager
{
    #region PRIVATE_DATA_MEMBERS
    private static ELVOFENGameManager sInstance;
    private bool mAuthenticating = false;
    private string mAuthProgressMessage = "Signing in and loading your progress...";
    /// <summary>
    /// Highest values already sent per leaderboard. Each Post method compares against and then
    /// raises its own field, so equal or lower values are skipped.
    /// </summary>
    int mHighestPostedEndlessDistance;
    int mHighestPostedSuperScore;
    int mHighestPostedLevel;
    string userInfo = "";
    #endregion

    public static ELVOFENGameManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new ELVOFENGameManager();
            }
            return sInstance;            // Platform is like a singleton instance, it wont be created again and again due to instance check here
        }

    }
    /// <summary>
    /// The caches start at the stored bests, so nothing is reported until a value beats the saved
    /// best. Because Instance builds this object on first access, DataCtrl.Instance must already be
    /// usable at that moment.
    /// </summary>
    ELVOFENGameManager ()
    {
        mHighestPostedEndlessDistance = DataCtrl.Instance.BestDistance;
        mHighestPostedSuperScore = (int) DataCtrl.Instance.BestDistanceSuper;
        mHighestPostedLevel = DataCtrl.Instance.CurrentLevel;

    }

    #region AUTHENCATE
    public void Authenticate()
    {
        return;
    }

    /// <summary>
    /// mAuthenticating is cleared on both outcomes, so ShowLeaderboardUI and ShowAchievementsUI can
    /// try to sign in again. On success the posts pass the current DataCtrl bests, which are sent
    /// only if they exceed the cached values.
    /// </summary>
    void AccessGameCenterCallback(bool success)
    {
        mAuthenticating = false;
        UnityEngine.Debug.Log("*** AccessGameCenterCallback: success = " + success);
        if (success)
        {
            userInfo = "Username: " + Social.localUser.userName +
                      "\nUser ID: " + Social.localUser.id +
                      "\nIsUnderage: " + Social.localUser.underage;
            UnityEngine.Debug.Log(userInfo);
            PostEndlessDistanceToLeaderboard(DataCtrl.Instance.BestDistance);
            PostSuperScoreToLeaderboard(DataCtrl.Instance.BestDistanceSuper);
            PostLevelToLeaderboard();
        }
        else
        {
            UnityEngine.Debug.LogWarning("Failed to sign in with Game Center.");
        }

    }

    public bool Authenticating
    {
        get
        {
            return mAuthenticating;
        }
    }

    public bool Authenticated
    {
        get
        {
            // Reads the sign-in state from Social.Active's local user rather than from
            // mAuthenticating.
            return Social.Active.localUser.authenticated;
        }
    }
    #endregion

    #region SIGN_OUT
    public void SignOut() {
    }
    #endregion

    #region OTHER_FUNCTIONS
    public string AuthProgressMessage
    {
        get
        {
            return mAuthProgressMessage;
        }
    }
    #endregion

    #region LEADER_BOARDS
    /// <summary>
    /// If not signed in, this starts Authenticate only when no sign-in is marked as running, so
    /// repeated taps do not start overlapping attempts.
    /// </summary>
    public void ShowLeaderboardUI() {
        if (Authenticated)
        {
            // this does not execute if the user is not authenticated
            Social.ShowLeaderboardUI();
        }else if (!Authenticating)
        {
            Authenticate();
        }

    }

    public void ShowAchievementsUI() {
        if (Authenticated)
        {
            // this does not execute if the user is not authenticated
            Social.ShowAchievementsUI();
        }else if (!Authenticating)
        {
            Authenticate();
        }

    }

    /// <summary>
    /// The int is widened to long for Social.ReportScore. Example: cache 120, post 150 is reported
    /// and the cache becomes 150; a second post of 150 is logged and skipped.
    /// </summary>
    public void PostEndlessDistanceToLeaderboard(int postScore) {
        long mDistanceTravelled = postScore;
        if (Authenticated && mDistanceTravelled > mHighestPostedEndlessDistance) {
            // this does not execute if the user is not authenticated
            string strEventId = "";
            Social.ReportScore(mDistanceTravelled, strEventId, HandleDistanceReported);
            // The cache is raised as soon as the report is sent, before HandleDistanceReported
            // learns the result. A failed report is therefore not resent for the same value.
            mHighestPostedEndlessDistance = postScore;
            return;
        }
        else
        {
            UnityEngine.Debug.LogWarning("Not reporting endless score, auth = " + Authenticated + " " + mDistanceTravelled + " <= " + mHighestPostedEndlessDistance);
        }
    }

    /// <summary>
    /// Follows the same rules as the endless post, using the super-score cache and
    /// HandleScoreReported.
    /// </summary>
    public void PostSuperScoreToLeaderboard(int postScore) {
        long mDistanceTravelled = postScore;
        if (Authenticated && mDistanceTravelled > mHighestPostedSuperScore)
        {
            // this does not execute if the user is not authenticated
            string strEventId = "";
            Social.ReportScore(mDistanceTravelled, strEventId, HandleScoreReported);
            mHighestPostedSuperScore = postScore;
            return;
        }
        else
        {
            UnityEngine.Debug.LogWarning("Not reporting super score, auth = " + Authenticated + " " + mDistanceTravelled + " <= " + mHighestPostedSuperScore);
        }
    }

    public void PostLevelToLeaderboard() {
        // The level comes from DataCtrl.CurrentLevel, not from a parameter.
        int mLevelAchieved = DataCtrl.Instance.CurrentLevel;
        if (Authenticated && mLevelAchieved > mHighestPostedLevel)
        {
            // this does not execute if the user is not authenticated
            string strEventId = "";
            Social.ReportScore(mLevelAchieved, strEventId, HandleLevelReported);
            // Reads CurrentLevel again instead of using mLevelAchieved. The two differ only if the
            // level changed in between.
            mHighestPostedLevel = DataCtrl.Instance.CurrentLevel;
            return;
        }
        else
        {
            UnityEngine.Debug.LogWarning("Not reporting level, auth = " + Authenticated + " " + mLevelAchieved + " <= " + mHighestPostedLevel);
        }
    }

    /// <summary>
    /// These report callbacks only log the result; a failure does not touch the caches.
    /// </summary>
    private void HandleDistanceReported(bool success) {
        UnityEngine.Debug.Log("*** HandleDistanceReported: success = " + success);
    }
    private void HandleScoreReported(bool success) {
        UnityEngine.Debug.Log("*** HandleScoreReported: success = " + success);
    }
    private void HandleLevelReported(bool success) {
        UnityEngine.Debug.Log("*** HandleLevelReported: success = " + success);
    }
    #endregion
}
