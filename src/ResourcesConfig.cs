/*
 * Asset grouping sprites, level editor configs and a test level number; AchModeTextureType below
 * names integer indices 0 to 4.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu]
public class ResRefConfig : SerializedScriptableObject
{
    public Sprite[] Textures;
    public LevelEditorConfig[] levelEditorConfigs;
    public int LevelTest = 1;
}
public static class AchModeTextureType
{
    public static int SuperModeIcon = 0;
    public static int EndLessModeIcon = 1;
    public static int NormalModeIcon = 2;
    public static int SkinIcon = 3;
    public static int CoinIcon = 4;
}
