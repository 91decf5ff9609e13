// The build's scene list (Unity's scene files are not here): each builder makes the objects and the
// project's components that scene holds, named as the code finds them. Engine-type fields left empty get
// blank placeholders when the scene loads (EngineLoop), as a scene file would fill them.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>A button under that parent whose OnClick makes these calls, as the scene file sets them.</summary>
    static Button CallButton(string name, Transform parent, params UnityEngine.Events.UnityAction[] calls)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        foreach (UnityEngine.Events.UnityAction call in calls) button.onClick.AddPersistentListener(call);
        return button;
    }

    /// <summary>Scene 0: the splash; SPManager loads scene 1, Loading shows that load's progress.</summary>
    public static void Splash()
    {
        Make("SPManager").AddComponent<SPManager>();
        Make("Loading").AddComponent<Loading>();
    }

    /// <summary>Scene 1: boot, privacy consent, sign-in and the start button.</summary>
    public static void Boot()
    {
        GameObject sdk = Make("SdkCtrl");
        SdkCtrl ctrl = sdk.AddComponent<SdkCtrl>();
        ctrl.ShowPrivacyTip = true;
        // The loading screen (its text and a tip) shows once the player starts the game.
        ctrl.LoadingUI = Make("LoadingUI", sdk.transform);
        ctrl.loadingLocal = Make("loadingLocal", ctrl.LoadingUI.transform).AddComponent<Text>();
        ctrl.tipsText = Make("tipsText", ctrl.LoadingUI.transform).AddComponent<Text>();
        ctrl.LoadingUI.SetActive(false);
        // The privacy prompt (accept, decline, read the policy), the start button for a returning
        // player and the policy page's back and close buttons: the game shows each of them.
        ctrl.PrivacyTipUI = Make("PrivacyTipUI", sdk.transform);
        CallButton("AcceptButton", ctrl.PrivacyTipUI.transform, ctrl.AcceptCheck);
        CallButton("CancelButton", ctrl.PrivacyTipUI.transform, ctrl.CancelCheck);
        CallButton("PrivacyButton", ctrl.PrivacyTipUI.transform, ctrl.PrivacyCheck);
        ctrl.StartgameButton = CallButton("StartgameButton", sdk.transform, ctrl.StartGameButton).gameObject;
        ctrl.WebViewUIButton = Make("WebViewUIButton", sdk.transform);
        CallButton("WebViewBack", ctrl.WebViewUIButton.transform, ctrl.WebViewBack);
        CallButton("WebViewClose", ctrl.WebViewUIButton.transform, ctrl.WebViewClose);
        foreach (GameObject shown in new[] { ctrl.PrivacyTipUI, ctrl.StartgameButton, ctrl.WebViewUIButton }) shown.SetActive(false);
        Make("CSJSDKManager", sdk.transform).AddComponent<CSJSDKManager>();
        Make("CSJAIQIYIMsg").AddComponent<CSJAIQIYIMsg>();
        Make("LibsManager").AddComponent<LibsManager>();
        Rewards(Make("UIRewads")).Libs = new GameObject[6];
    }

    /// <summary>UIRewads with its level-editor configs, each built from its text in Resources.</summary>
    static UIRewads Rewards(GameObject go)
    {
        UIRewads rewards = go.AddComponent<UIRewads>();
        LevelEditorConfig config = ScriptableObject.CreateInstance<LevelEditorConfig>();
        config.txt = Resources.Load<TextAsset>("LevelEditor/LevelEditorConfig1");
        rewards.levelEditorConfigs = new[] { config };
        return rewards;
    }
}
