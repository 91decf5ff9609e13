/*
 * A lazily created plain singleton holding the current level index, which starts at 1.
 */
using UnityEngine;

public class GameData
{
    private static GameData instance;
    public static GameData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameData();
            }

            return instance;
        }
    }

    public int levelIndex = 1;
}
