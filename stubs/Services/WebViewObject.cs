// Stand-in for the in-app web view plugin (WebViewObject) that shows the privacy page: loads nothing; stores the visibility and the last URL asked for.
using System;

public class WebViewObject : UnityEngine.MonoBehaviour
{
    /// <summary>What SetVisibility last set.</summary>
    public bool Visibility { get; private set; }

    /// <summary>The URL LoadURL was last given (nothing is loaded).</summary>
    public string Url { get; private set; }

    public void Init(Action<string> cb = null, Action<string> err = null, Action<string> ld = null,
        bool enableWKWebView = false, Action<string> started = null)
    {
    }

    public void LoadURL(string url) { Url = url; }

    public void EvaluateJS(string js) { }

    public void SetMargins(int left, int top, int right, int bottom) { }

    public void SetVisibility(bool v) { Visibility = v; }

    public void GoBack() { }
}
