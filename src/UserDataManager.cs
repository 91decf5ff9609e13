/*
 * Lazily created singleton that caches two integers kept in PlayerPrefs. Each is read on first use
 * and written through on every set; the other fields live only in memory.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class UserDataManager
{

    private static UserDataManager instance;
    public static UserDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UserDataManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// -1 means not loaded yet, so if -1 is the stored value, every get reads PlayerPrefs again.
    /// </summary>
    private int levelNum = -1;
    public int LevelNum {
        get {
            if (levelNum==-1)
            {
                levelNum = GetDataFormLocal(AllKeyCtrl.User_Level_Key);
            }
            return levelNum; 
        } 
        set
        {
            SaveDataToLocal(AllKeyCtrl.User_Level_Key,value);
            levelNum = value;
        } }

    private int batteryCoin = -1;
    public int BatteryCoins {
        get
        {
            if (batteryCoin == -1)
            {
                batteryCoin = GetDataFormLocal(AllKeyCtrl.User_BatteryMoneyNum_Key);
            }
            return batteryCoin;
        }
        set
        {
            SaveDataToLocal(AllKeyCtrl.User_BatteryMoneyNum_Key, value);
            batteryCoin = value;
        }
    }

    public int SceneID = 9;

    public int DebugLevel;
    public int SceneLoad;
    public float SkillSeconds;
    /// <summary>
    /// Preloads the coin count only when its key exists; otherwise the -1 sentinel leaves loading
    /// to the first get.
    /// </summary>
    private UserDataManager()
    {
        if (PlayerPrefs.HasKey(AllKeyCtrl.User_BatteryMoneyNum_Key))
        {
            batteryCoin = GetDataFormLocal(AllKeyCtrl.User_BatteryMoneyNum_Key); 
        }
    }

    public void SaveDataToLocal(string key,int value)
    {
        PlayerPrefs.SetInt(key,value);
    }

    /// <summary>
    /// A missing key reads as 0, so with no saved data LevelNum and BatteryCoins both start at 0.
    /// </summary>
    public int GetDataFormLocal(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return 0;
    }
}
