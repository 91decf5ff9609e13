/*
 * Holds fixed per-scene environment presets and one dark-mode preset as in-memory data, reached
 * through a lazily created singleton. Callers read SceneEnvData by array index and
 * DarkModeSceneEnvironment as a single object. Nothing here applies these values to a scene or
 * loads them from storage. The two preset classes are plain data holders, and no preset in this
 * file sets their skybox material or sun light.
 */
using UnityEngine;

public class GameDefaultDataManager
{
    private static GameDefaultDataManager instance;
    /// <summary>
    /// The instance is created on first access; the class still has the implicit public
    /// constructor, so code that calls new gets a separate copy.
    /// </summary>
    public static GameDefaultDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameDefaultDataManager();
            }
            return instance;
        }
    }
    //场景数据
    public SceneEnvironment[] SceneEnvData = new SceneEnvironment[11] {
        //01
        new SceneEnvironment(){BackGroundColor = new Color(88 / 255f, 234 / 255f, 251 / 255f), FogColor = new Color(29 / 255f, 217 / 255f, 234 / 255f),
            ID=2,FogEnd=800,FogStart=200,CubeMatID=6, BoardMatID_One=1, hightNum=-176, visionID=-1, MPos=new Vector3(52,-115,1773),MScale=new Vector3(6,6,6),Mcolor=new Color(220 / 255f, 119 / 255f, 53 / 255f), SceneScale=new Vector3(1,1,1)},
        new SceneEnvironment(){BackGroundColor = new Color(120 / 255f, 238 / 255f, 1f), FogColor = new Color(29 / 255f, 217 / 255f, 234 / 255f),
            ID=8,FogEnd=3500,FogStart=200,CubeMatID=2, BoardMatID_One=2, hightNum=-233.5f,MPos=new Vector3(162,-90,4152),MScale=new Vector3(13,6,13),Mcolor=new Color(68 / 255f, 73 / 255f, 183/ 255f),visionID=2,SceneScale=new Vector3(0.8f,0.8f,0.8f)},
        new SceneEnvironment(){BackGroundColor = new Color(137 / 255f, 1f, 211/ 255f), FogColor = new Color(29 / 255f, 223 / 255f, 200 / 255f),
            ID =9,FogEnd=3000,FogStart=200,CubeMatID=7, BoardMatID_One=3, hightNum=-75,MPos=new Vector3(22,-140.81f,3342),MScale = new Vector3(8,8,8),Mcolor=new Color(1,72 / 255f, 148 / 255f),  SceneScale=new Vector3(0.2175f,0.2175f,0.2175f),visionID=3},
        new SceneEnvironment(){BackGroundColor = new Color(1f, 146 / 255f, 185 / 255f), FogColor = new Color(1, 131 / 255f, 175 / 255f),
            ID=10,FogEnd=4000,FogStart=400,CubeMatID=9, BoardMatID_One=4, hightNum=-443,MPos=new Vector3(22,-242,3724),MScale=new Vector3(18,13,8),Mcolor=new Color(36 / 255f, 86 / 255f, 130 / 255f), SceneScale=new Vector3(0.3f,0.3f,0.3f ),visionID=-1},
        new SceneEnvironment(){BackGroundColor = new Color(1f,181 / 255f,133 / 255f), FogColor = new Color(1f, 157 / 255f, 94 / 255f),
            ID=7,FogEnd=2145,FogStart=200,CubeMatID=8, BoardMatID_One=5,hightNum=-187,MPos = new Vector3(22,-146,2284),MScale=new Vector3(11,8,10),Mcolor=new Color(224 / 255f, 69 / 255f, 45 / 255f),SceneScale=new Vector3(0.6f, 0.6F,0.6f),visionID=5},
        new SceneEnvironment(){BackGroundColor = new Color(116 / 255f,226 / 255f,1f), FogColor = new Color(0 / 255f, 213 / 255f, 1f),
            ID=5,FogEnd=700,FogStart=200,CubeMatID=6, BoardMatID_One=6,hightNum=-35,MPos = new Vector3(463.93f,-122.96f,4188),MScale=new Vector3( 2.975796f,0.6791726f,2.975796f),Mcolor=new Color(83 / 255f, 240 / 255f, 197 / 255f),SceneScale=new Vector3(0.576972f,0.576972f,0.576972f) },
        new SceneEnvironment(){BackGroundColor = new Color(63 / 255f,228 / 255f,251 / 255f), FogColor = new Color(29 / 255f, 217 / 255f,234 / 255f),
            ID=2,FogEnd=800,FogStart=200, hightNum=-202f,SceneScale=new Vector3(1,1,1),
            CubeMatID=6, BoardMatID_One=3,MPos=new Vector3(22,-55,1773),MScale=new Vector3(0.7425341f,0.1694702f,0.742534f),Mcolor=new Color(220 / 255f, 119 / 255f, 53 / 255f)},
        new SceneEnvironment(){BackGroundColor = new Color(36 / 255f,180 / 255f,1f),FogColor = new Color(30 / 255f, 155 / 255f,1f),
            ID=4,FogEnd=970,FogStart=50,hightNum=-58.7f,SceneScale =new Vector3(0.25f,0.25f,0.25f),
            CubeMatID=11, BoardMatID_One=4,MPos=new Vector3(0, -49.7f, 1105.8f),MScale=new Vector3(0.3394907f,0.07748272f,0.3394907f),Mcolor=new Color(68 / 255f, 217 / 255f, 249 / 255f) },
        new SceneEnvironment(){BackGroundColor = new Color(1f, 234 / 255f, 104 / 255f),FogColor = new Color(1f, 227 / 255f, 0 / 255f),
            ID=10,FogEnd=2500,FogStart=500,hightNum=-148,CubeMatID=5, BoardMatID_One=3,MPos= new Vector3(22,-123.1f,2397),MScale=new Vector3(1.264235f,0.2885392f,1.264235f),Mcolor=new Color(1,72 / 255f, 148 / 255f), SceneScale=new Vector3(0.18419f,0.18419f,0.18419f)},
        new SceneEnvironment(){BackGroundColor = new Color(81 / 255f, 67 / 255f, 205 / 255f),FogColor = new Color(69 / 255f, 55 / 255f, 204 / 255f),
            ID=1,FogEnd=1000,FogStart=0,hightNum=-45.87f,CubeMatID=8, BoardMatID_One=1,MPos=new Vector3(-410.1f,-37.865f,1267),MScale=new Vector3(1.264235f,0.2885392f,1.264235f),Mcolor=new Color(51 / 255f, 1f, 0),Mrotate=new Vector3(0,175,0),SceneScale=new Vector3(5.536568f,5.536568f,5.536568f)},
        new SceneEnvironment(){BackGroundColor = new Color(54 / 255f, 152 / 255f, 243 / 255f),FogColor = new Color(36 / 255f, 138 / 255f, 233 / 255f),
            FogEnd=3456,FogStart=0,hightNum=-250,MPos=new Vector3(106,-98,2970),MScale=new Vector3(1.507475f,0.3440543f,1.507475f), Mcolor=new Color(43 / 255f, 49 / 255f, 0),SceneScale=new Vector3(2.5f,2.5f,2.5f)},
    };

    /// <summary>
    /// Each manager builds its own instance, and edits through the singleton are kept only in
    /// memory. Its fog distances are floats, while SceneEnvironment stores them as ints.
    /// </summary>
    public DarkModeSceneEnvironment DarkModeSceneEnvironment = new DarkModeSceneEnvironment() { BackGroundColor=new Color(18/255f,16/255f,46/255f),AmbientColor=new Color(1/255f,1/255f,2/255f),FogColor=new Color(0,0,0),FogEnd=1500,FogStart=50};
}
//暗夜数据
public class DarkModeSceneEnvironment
{
    public Color BackGroundColor;
    public float FogStart;
    public float FogEnd;
    public Color FogColor;
    /// <summary>
    /// No preset in this file assigns this or Sun, so both stay null unless other code sets them.
    /// </summary>
    public Material SkyBoxMat;
    public Light Sun;
    public Color AmbientColor;
}
/// <summary>
/// Per-scene preset. FogStart and FogEnd are ints here, so fractional fog distances cannot be
/// stored.
/// </summary>
public class SceneEnvironment
{
    public Color BackGroundColor;
    public Color FogColor;

    public int CubeMatID;
    public int BoardMatID_One;

    public int visionID;

    /// <summary>
    /// Not unique across SceneEnvData, so it cannot serve as a lookup key into the array.
    /// </summary>
    public int ID;
    public int FogStart;
    public int FogEnd;
    public Material SkyBoxMat;
    public Light Sun;
    public float hightNum;
    public Vector3 SceneScale;
    public Vector3 ScenePos;

    public Vector3 MPos;
    public Vector3 MScale;
    public Color Mcolor;

    /// <summary>
    /// Defaults to zero rotation; only the preset at position 9 sets it.
    /// </summary>
    public Vector3 Mrotate;
}
