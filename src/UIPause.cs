using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The raycast filter always returns false, so this canvas never blocks clicks to elements beneath
/// it.
/// </summary>
public class UIPause : MonoBehaviour,ICanvasRaycastFilter
{
    [Header("暂停")]
    public Image pauseMask;
    [Header("暂停")]
    public GameObject pauseObj;
    [Header("暂停 本地化")]
    public Text pauseLocal;
    [Header("继续 本地化")]
    public Text continueLocal;

    public static UIPause Instance;
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return false;
    }

    private bool isPause;
    private float pauseTime;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        SetLocalizeString();
    }

    private void SetLocalizeString()
    {
        pauseLocal.text = DataCtrl.Instance.LocalizationData.gamePause;
        continueLocal.text = DataCtrl.Instance.LocalizationData.clickContinue;
    }

    public void GamePause()
    {
        isPause = true;
        pauseTime = Time.time;
    }


    private void Update()
    {
        // GamePause sets isPause and pauseTime; the mask fades in, then the panel shows.
        if (isPause)
        {
            // After 0.85 seconds the pause panel shows and timeScale 0 freezes time-scaled play;
            // Time.time stops with it, so this branch repeats each frame. The panel lets clicks
            // through (the raycast filter), so a tap anywhere hides it and its mask and resumes.
            if (Time.time - pauseTime >= 0.85f)
            {
                pauseObj.SetActive(true);
                Time.timeScale = 0f;
                if (Input.GetMouseButtonDown(0))
                {
                    isPause = false;
                    pauseObj.SetActive(false);
                    Color c = pauseMask.color;
                    c.a = 0f;
                    pauseMask.color = c;
                    Time.timeScale = 1f;
                }
            }
            else
            {
                Color c = pauseMask.color;
                // Alpha rises by 5/255 per frame up to about 150/255 (0.588); from 0 that takes
                // about 30 frames, so the fade length depends on frame rate.
                if (c.a <= 0.5882353f)
                {
                    c.a = c.a + 0.019607844f;
                    pauseMask.color = c;
                }
            }
        }
    }
}
