/*
 * Lazily created singleton whose Instance getter builds the object on first access and returns
 * that same object afterwards.
 */
using UnityEngine;

public class SplashManager
{
    private static SplashManager instance;

    #region 初始化 单例
    public static SplashManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SplashManager();
            }

            return instance;
        }
    }
    #endregion

    



    #region 安卓隐藏方法 - Android

    public void HideAndroidSplash()
    {

    }
    #endregion
    
}
