/*
 * Boot-time tests, driven by Play's text commands and GameHost, that read the game's static state
 * (DataCtrl.Instance, PlayerPrefs, SceneManager.ActiveSceneIndex) between steps. They cover
 * accepting the privacy tip (scene 1 to scene 2, then remembered across a restart), the policy web
 * view opening and closing, login-streak counting under a shifted server clock, and table loading
 * under a comma-decimal culture. Each test calls Play.Fresh before GameHost starts the game and
 * Play.Clean when done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
    [Fact]
    public void AcceptingPrivacyLeadsIntoTheGameAndIsRemembered()
    {
        // The folder Fresh returns is passed to GameHost.Start below, so the second half restarts
        // on the same saved data.
        string folder = Play.Fresh();
        Play.Run("wait 3");
        Assert.Equal(1, SceneManager.ActiveSceneIndex);
        Assert.True(((SdkCtrl)GameHost.Find("SdkCtrl")).PrivacyTipUI.activeSelf);
        // The remote config arrives as JSON; its three version values are checked against DataCtrl
        // after the restart.
        Play.Run("tap SdkCtrl.ABConfigFetched {\"endlesslistversion\":\"2\",\"skilltextversion\":\"1\",\"quaversion\":\"1\"}");
        Play.Run("click AcceptButton", "wait 3");
        Assert.Equal(2, SceneManager.ActiveSceneIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("UserPrivacy"));
        Play.Clean();

        // After Clean, the same folder is started again: with privacy already accepted, the tip
        // stays hidden and the start button shows instead.
        GameHost.Start(folder);
        Play.Run("wait 8");
        Assert.Equal(1, SceneManager.ActiveSceneIndex);
        SdkCtrl sdk = (SdkCtrl)GameHost.Find("SdkCtrl");
        Assert.False(sdk.PrivacyTipUI.activeSelf);
        Assert.True(sdk.StartgameButton.activeSelf);
        Play.Run("click StartgameButton", "wait 1");
        Assert.Equal(2, SceneManager.ActiveSceneIndex);
        // Each version the remote config gave is kept under its own key.
        Assert.Equal(GameLoadEndlessListVersion.version130Now, DataCtrl.Instance.EndlessListVersion);
        Assert.Equal(GameSkillTextVersion.veersionnew, DataCtrl.Instance.GameSkillTextVersion);
        Assert.Equal(GameQuaVersion.versinoNew, DataCtrl.Instance.GameQuaVersion);
        Play.Clean();
    }
}

public class PrivacyPageTests
{
    [Fact]
    public void ThePolicyOpensInTheWebViewAndCloses()
    {
        Play.Fresh();
        Play.Run("wait 3", "click PrivacyButton", "wait 1");
        SdkCtrl sdk = (SdkCtrl)GameHost.Find("SdkCtrl");
        WebViewObject view = GameObject.Find("WebViewObject").GetComponent<WebViewObject>();
        Assert.True(view.Visibility);
        Assert.StartsWith("http://privacy.example/", view.Url);
        Assert.True(sdk.WebViewUIButton.activeSelf);
        // Back, then close: the WebViewObject is destroyed, its button hidden, and the scene stays
        // 1.
        Play.Run("click WebViewBack", "click WebViewClose", "wait 1");
        Assert.Null(GameObject.Find("WebViewObject"));
        Assert.False(sdk.WebViewUIButton.activeSelf);
        Assert.Equal(1, SceneManager.ActiveSceneIndex);
        Play.Clean();
    }
}

public class LoginDateTests
{
    /// <summary>
    /// Shifting the server clock by whole days lets one save folder log in on day 0, 1, 1 and 4.
    /// </summary>
    static void StartOn(string folder, int day)
    {
        GameServer.ClockOffset = System.TimeSpan.FromDays(day);
        GameHost.Start(folder);
        Play.Run("wait 3");
    }

    [Fact]
    public void TheServerDateKeepsTheLoginStreakAndTheDaysSinceRegistering()
    {
        string folder = Play.Fresh();
        try
        {
            StartOn(folder, 0);
            string today = DataCtrl.Instance.DateNow;
            Assert.Equal(today, DataCtrl.Instance.RegisterDate);
            Assert.Equal(today, PlayerPrefs.GetString(DataObject.LASTSIGNINTIME));
            Assert.Equal(0, DataCtrl.Instance.ContinuousLoginDays);
            Assert.True(DataCtrl.Instance.IsGotTime);

            // Day 1 after day 0 makes a streak of 1 and LOGINDAYS 2; a second start on day 1
            // leaves the streak at 1.
            StartOn(folder, 1);
            Assert.Equal(1, PlayerPrefs.GetInt(DataObject.CONTINUOUSLOGINDAYS));
            Assert.Equal(2, PlayerPrefs.GetInt(DataObject.LOGINDAYS));
            StartOn(folder, 1);
            Assert.Equal(1, PlayerPrefs.GetInt(DataObject.CONTINUOUSLOGINDAYS));

            // After a gap (day 1 to day 4) the streak is 1 again, LOGINDAYS reads 5 and the
            // register date is kept.
            StartOn(folder, 4);
            Assert.Equal(1, PlayerPrefs.GetInt(DataObject.CONTINUOUSLOGINDAYS));
            Assert.Equal(5, PlayerPrefs.GetInt(DataObject.LOGINDAYS));
            Assert.Equal(today, DataCtrl.Instance.RegisterDate);
            Assert.Equal(DataCtrl.Instance.DateNow, PlayerPrefs.GetString(DataObject.LASTLOGINTIME));
            Play.Clean();
        }
        finally { GameServer.ClockOffset = System.TimeSpan.Zero; }
    }
}

public class DataLoaderTests
{
    [Fact]
    public void TablesSkipTheirHeaderAndGroupAchievementsByAdjacentType()
    {
        // A device whose locale writes decimals with a comma reads the tables' points all the same.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // German writes decimals with a comma; only the load runs under it, since the culture is
        // restored before the asserts.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            Play.Fresh();
            Play.Run("wait 2");
        }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        DataCtrl data = DataCtrl.Instance;
        // 0.3 read from the tables in spite of the comma culture.
        Assert.Equal(0.3f, data.CharacterLists[0].Bullet_generation);
        Assert.Equal(0.3f, data.AmmoLists[0].Bullet_generation);
        Assert.Equal(7, data.SignAwards.Count);
        Assert.Equal(6, data.AchievementLists.Count);
        foreach (var track in data.AchievementLists)
            Assert.All(track, a => Assert.Equal(track[0].conditionType, a.conditionType));
        Assert.Equal(6, data.DailyTasks.Count);
        for (int i = 0; i < data.CharacterLists.Count; i++) Assert.Equal(i, data.CharacterLists[i].id);
        Assert.Equal(0, data.SelectedCharacter);
        // The first character is unlocked from the start and the second is locked.
        Assert.False(data.GetCharacterNewLocked(data.CharacterLists[0].secondId));
        Assert.True(data.GetCharacterNewLocked(data.CharacterLists[1].secondId));
        Assert.Single(data.HandLevelDatas);
        Play.Clean();
    }
}
