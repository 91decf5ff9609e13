using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
    [Fact]
    public void AcceptingPrivacyLeadsIntoTheGameAndIsRemembered()
    {
        string folder = Play.Fresh();
        Play.Run("wait 3");
        Assert.Equal(1, SceneManager.ActiveSceneIndex);
        Assert.True(((SdkCtrl)GameHost.Find("SdkCtrl")).PrivacyTipUI.activeSelf);
        Play.Run("tap SdkCtrl.AcceptCheck", "wait 3");
        Assert.Equal(2, SceneManager.ActiveSceneIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("UserPrivacy"));
        Play.Clean();

        GameHost.Start(folder);
        Play.Run("wait 8");
        Assert.Equal(1, SceneManager.ActiveSceneIndex);
        SdkCtrl sdk = (SdkCtrl)GameHost.Find("SdkCtrl");
        Assert.False(sdk.PrivacyTipUI.activeSelf);
        Assert.True(sdk.StartgameButton.activeSelf);
        Play.Run("tap SdkCtrl.StartGameButton", "wait 1");
        Assert.Equal(2, SceneManager.ActiveSceneIndex);
        Play.Clean();
    }
}
