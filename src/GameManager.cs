/*
 * Coordinates a runner-shooter session from one GameManager component: it tracks which of three
 * level modes is active, restyles the scene for it, and starts a run with the chosen character and
 * ammo. Update reads DataCtrl.Instance.CurrentMode every frame and assigns LevelType, whose setter
 * acts only when the value changes. On a change it re-tweens fog, camera background, directional
 * light and the first road board, then turns the endless and super manager objects on or off.
 * GameStart copies the selected character's and ammo's stats into HpManager and Test, then runs a
 * start sequence for the mode, whose last steps wait on a guide callback. Skill-guide steps pause
 * or slow Time.timeScale on level 2, and helpers clamp boss and player damage against bullet
 * attack and character HP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using System;
using DG.Tweening;
/// <summary>
/// Mode of the current level. CommonLv, Endless and SuperLevel have the values 0, 1 and 2, and
/// GameManager.Update maps CurrentMode 0, 1 and 2 onto them in that order. The two aliases reuse
/// CommonLv's value, so they compare equal to it and match the CommonLv case of any switch below.
/// </summary>
public enum LevelType
{
    CommonLv ,
    Endless ,
    SuperLevel,
    /// <summary>
    /// Value 3. None of the switches below has a case for it, so assigning it to LevelType only
    /// mirrors it into UIManager and runs SwitchGameMode with no matching branch.
    /// </summary>
    start,
    Wall, // wall-type levels (DestroyPassOBJ.cs); no code sets it
    Common = CommonLv, // LibContorl.cs's name for CommonLv
    LevelMode = CommonLv, // DestroyGame.cs's name for CommonLv
}

/// <summary>
/// Awake stores the latest instance in the static _instance, and many calls below go through
/// _instance rather than this; the two reach the same object only while one GameManager exists.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned as the last step of Awake; a later GameManager's Awake replaces it.
    /// </summary>
    public static GameManager _instance;
    /// <summary>
    /// Its activeInHierarchy is what the environment methods and SwitchGameMode check to decide
    /// whether super-level landscapes exist and must be torn down.
    /// </summary>
    public GameObject SuperManager; //超级关卡
    /// <summary>
    /// Activated for Endless by UpdateNightLevelSceneEnvironment and SwitchGameMode, and
    /// deactivated by SwitchGameMode after its lights are closed; EndLessLevel and UIGuideEndless
    /// are fetched from it.
    /// </summary>
    public GameObject EndLessManager; //无尽关卡
    //定义主摄像机
    public Camera cameras;
    //超级关卡材质
    public Material SuperRoad;
    //无尽模式场景1材质
    public Material NightBoad;
    //定义赛道
    public GameObject FirstBoad;
    //天空盒材质
    public Material SkyBoxDefaultMat;
    //太阳光
    public Light LightDefault;
    /// <summary>
    /// The spot light and both point lights are switched off together by
    /// EndlessGameOverUILightChangeToDirecLight, which then hands lighting back to LightDefault.
    /// </summary>
    public Light EndlessLigthSpot;
    public Light EndlessLigthPoint1;
    public Light EndlessLigthPoint2;
    

    [Header("定义玩家跑的动画")]
    public GameObject PLayer;
    /// <summary>
    /// Backing field for LevelType. It defaults to CommonLv (value 0), so Start cannot rely on the
    /// setter to run the first environment update.
    /// </summary>
    LevelType leveltype;
    public GameObject GunParent;
    //定义玩家技能
    public PlayerSkill playerskill;
    //定义玩家技能自动寻找
    public GameObject playerskillMan;
    //滑动屏幕开始游戏
    public bool isStartGames;
    /// <summary>
    /// Needs a Dial component; ShowPrizeWheelRewardView opens it.
    /// </summary>
    [Header("转盘抽奖")]
    public GameObject DialObj;
    /// <summary>
    /// Parent of the two left-side wingmen created by InstanceWanMan_Lieft, and the z reference
    /// that PLayCmaeraDis places the camera 25 units behind.
    /// </summary>
    [Header("定义人物")]
    public GameObject PLayerModle;
    [Header("隐藏生成的名字")]
    public GameObject SceneNames;
    /// <summary>
    /// Parent of the right-side wingman; AllModMan(false) also resets its BoxCollider size for
    /// body_mod_39.
    /// </summary>
    [Header("定义CarMove脚本的物体")]
    public GameObject CarMoveObj;
    [Header("攻击的目标位置")]
    public GameObject BossAttackTarghet;
    [Header("鱼精普通攻击的目标")]
    public GameObject BossNorMalAttackTarghet;
    #region 输出不同的门票数量
    /// <summary>
    /// Of these counts, only JinBiTicket and ZuanShiTicket are read here, by
    /// ShowPrizeWheelRewardView.
    /// </summary>
    public int ChaoJiTicket; //超级券数量
    public int HeiYeTicket;  //黑夜券数量
    public int ZhuanPanTicket;//转盘券
    public int ShiYongTicket; //试用券
    public int JinBiTicket;   //金币
    public int ZuanShiTicket; //钻石
    public int FiveMustipleTicket; //五倍券
    public int TenMustipleTicket; //十倍券
    #endregion
    #region 宝箱掉落黑夜券和超级券
    /// <summary>
    /// Turned on in Awake when either persisted drop count is above zero.
    /// </summary>
    [Header("宝箱掉落黑夜券和超级券的UI")]
    public GameObject DropBoxTicket;
    [Header("宝箱掉落黑夜券")]
    public GameObject HeiYe;
    [Header("宝箱掉落超级券")]
    public GameObject Chaoji;
    #endregion
    #region 定义暗器特效的目标
    /// <summary>
    /// Wingmen are spawned 20 units behind this point on z; the second left wingman uses
    /// FollowPosTwo instead.
    /// </summary>
    [Header("定义僚机第一个跟随位置")]
    public GameObject FollowPosOne;
    [Header("定义僚机第二个跟随位置")]
    public GameObject FollowPosTwo;
    [Header("定义目标物体，宝箱掉落物体会吸入")]
    public GameObject BoxTarget;
    [Header("定义目标物体，宝箱掉落物体会吸入")]
    public GameObject BoxTarget_Two;
    [Header("定义路上得金币猪父节点，boss来了之后全部消失")]
    public GameObject PigParent;
    [Header("定义击败boss后掉落得猪和钻石")]
    public GameObject BossEndPig;
    /// <summary>
    /// 金币目标
    /// </summary>
    public GameObject GoldBoxTarget;
    /// <summary>
    /// 掉落到boss身上
    /// </summary>
    public GameObject BossTarget;

    #endregion

    #region 定义斯巴达的预告警示小圈
    /// <summary>
    /// Activated by GameStart when the selected model is body_mod_37.
    /// </summary>
    [Header("定义斯巴达的预告警示小圈")]
    public GameObject SBDeff;
    #endregion

    #region 定义名字
    //定义人物名字
    [Header("定义人物名字")]
    public Text PLayerManName;
    //定义Boss名字
    [Header("定义Boss名字")]
    public Text AllBossName;
    #endregion

    /// <summary>
    /// ShowSkillGuide shows SkillGuideBG and HintOne, and ShowGuideTwo shows SkillGuideBG, HintTwo
    /// and FagerUIAni. CloseGuideOne hides SkillGuideBG and HintOne again, and CloseGuideTwoEnd
    /// hides SkillGuideBG.
    /// </summary>
    [Header("技能引导背景")]
    public GameObject SkillGuideBG;
    [Header("技能引导提示语“击飞砖块，积攒能量”")]
    public GameObject HintOne;
    [Header("技能引导提示语：蓄力槽已满，松手释放技能")]
    public GameObject HintTwo;
    [Header("手指指向蓄力槽动画ui")]
    public GameObject FagerUIAni;
    [Header("文本提示")]
    public GameObject LittleHint;
    [Header("第一阶段按钮")]
    public GameObject OneBtn;

    [Header("定义强袭两段预设物，在数值关卡上释放的")]
    public GameObject QiangXiBoom;
    //再次进入游戏显示一次指引：滑动套出队友，释放技能可快速过关主线关卡 Cir_17
    public IEnumerator ShowSkillGuide()
    {
        // WaitForSeconds counts scaled time, so the one-second delay runs out before timeScale is
        // set to 0 below.
        yield return new WaitForSeconds(1f);
        // Only level 2 shows the first guide step. With timeScale at 0, physics and scaled timers
        // stop and CarMove's movement flag is cleared, until CloseGuideOne restores both.
        if (UIManager._instance.LevelNum == 2)
        {
            OneBtn.SetActive(true);
            Time.timeScale = 0;
            CarMove._instance.isCanMove = false;
            _instance.SkillGuideBG.SetActive(true);
            _instance.HintOne.SetActive(true);
            LittleHint.transform.GetComponent<Text>().text = "点击继续";//Cir_18
       
        }

    }
    /// <summary>
    /// Ends the first guide step by undoing ShowSkillGuide: timeScale goes back to 1 and movement
    /// is re-enabled. It then shows the skill bar as full and sets AddEnergyNum to 400, the same
    /// value GameStart uses when SuperMode.Instance.Infinite is 1.
    /// </summary>
    public void CloseGuideOne()
    {
        OneBtn.SetActive(false);
        _instance.SkillGuideBG.SetActive(false);
        _instance.HintOne.SetActive(false);
        Time.timeScale = 1;
        CarMove._instance.isCanMove = true;
        UIManager._instance.Skill_bar.fillAmount = 1;
        _instance.playerskill.AddEnergyNum = 400;
    }
    /// <summary>
    /// Set by GameStart on level 2 while PassSkillGuide is still 0. Cleared in Update on the first
    /// mouse release after ShowGuideTwo has run.
    /// </summary>
    public bool isGuide;
    //第二次指引：按住屏幕蓄力，松手可释放技能 Cir_04
    private bool isSecondImg;
    /// <summary>
    /// Second guide step. A timeScale of 0.01 slows the game to one hundredth of its speed instead
    /// of stopping it, so motion scaled by Time.deltaTime at 10 units per second drops to 0.1. The
    /// slowdown and the cleared movement flag stay until CloseGuideTwoEnd restores them on level 2.
    /// </summary>
    public void ShowGuideTwo()
    {
        Time.timeScale = 0.01f;
        CarMove._instance.isCanMove = false;
        HintTwo.gameObject.SetActive(true);
        FagerUIAni.gameObject.SetActive(true);
        _instance.SkillGuideBG.SetActive(true);
        if (isSecondImg== false)
        {
            LittleHint.transform.GetComponent<Text>().text = "按住屏幕";//Cir_19
        }
        isSecondImg = true;
        StartCoroutine(CloseGuideTwo());
    }
    /// <summary>
    /// Handle of the showCor coroutine started in Awake. When it is non-null, Awake stops the
    /// earlier run by name before starting another, so if both drop counts are positive only one
    /// showCor is left running.
    /// </summary>
    public Coroutine cor;
    IEnumerator CloseGuideTwo()
    {
        yield return new WaitForSeconds(0.01f);
    }

    /// <summary>
    /// Ends the second guide step, but only on level 2. It restores timeScale and movement, then
    /// saves PassSkillGuide = 1 through DataCtrl, which keeps GameStart from setting isGuide on
    /// later runs.
    /// </summary>
    public void CloseGuideTwoEnd()
    {
        if(UIManager._instance.LevelNum == 2)
        {
            _instance.SkillGuideBG.SetActive(false);
            Time.timeScale = 1;
            CarMove._instance.isCanMove = true;
            DataCtrl.Instance.PassSkillGuide = 1;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.PassSkillGuide, DataCtrl.Instance.PassSkillGuide);         
        }
    }

    /// <summary>
    /// Assigning the current value returns at once. This matters because Update assigns LevelType
    /// every frame; without the check, the fog, light and camera tweens would be killed and
    /// restarted each frame.
    /// </summary>
    public LevelType LevelType
    {
        get
        {
            return leveltype;
        }
        set
        {
            if (value == leveltype)
            {
                return;
            }
            leveltype = value;
            // UIManager's copy of the mode is updated before any environment work runs.
            UIManager._instance.leveltype = leveltype;
            //通用
            switch (leveltype)
            {
                case LevelType.CommonLv:
                    UpdateNormalLevelSceneEnvironment();
                    break;
                case LevelType.Endless:
                    UpdateNightLevelSceneEnvironment();
                    break;
                case LevelType.SuperLevel:
                    UpdateSuperLevelSceneEnvironment();
                    break;
            }
            // Runs after the environment update. For SuperLevel, that update has already activated
            // SuperManager, and SwitchGameMode's SuperLevel branch does nothing unless
            // SuperManager is active.
            SwitchGameMode();
        }
    }
    private void Awake()
    {
        // Saved drop-ticket counts, 0 when the keys were never written. A positive count of either
        // kind shows the drop-ticket UI and schedules showCor.
        DataCtrl.Instance.BoxDropChaoJi= PlayerPrefs.GetInt(DataObject.BoxDropChaoJi, 0);
        DataCtrl.Instance.BoxDropHeiYe = PlayerPrefs.GetInt(DataObject.BoxDropHeiYe, 0); 
        if(DataCtrl.Instance.BoxDropChaoJi > 0 )
        {
            DropBoxTicket.SetActive(true);
            if(cor != null)
            {
                StopCoroutine("showCor");
            }
            cor = StartCoroutine("showCor");        
        }     
        if(DataCtrl.Instance.BoxDropHeiYe > 0 )
        {
            DropBoxTicket.SetActive(true);
            if(cor != null)
            {
                StopCoroutine("showCor");
            }
            cor = StartCoroutine("showCor");
        }  
      // Mode 0 makes the first Update set LevelType to CommonLv.
      DataCtrl.Instance.CurrentMode = 0;//普通关卡模式      
        // DOTween is initialised here, before Start and Update create the first environment
        // tweens.
        DOTween.Init();
        _instance = this;
    }
    /// <summary>
    /// Waits half a second of scaled time, then calls DropBoxTicKet.instance.CoerceAD; it is
    /// started only from Awake.
    /// </summary>
    IEnumerator showCor()
    {
        yield return new WaitForSeconds(0.5f);
        DropBoxTicKet.instance.CoerceAD();
    }
    void Start()
    {
        // Cached for BiaoXue, which puts damage numbers under it.
        SpownText = GameObject.Find("Canvas/AllUIspecial/SpownText");  
        // Sends the stored best endless distance to the leaderboard once per Start.
        ELVOFENGameManager.Instance.PostEndlessDistanceToLeaderboard(DataCtrl.Instance.BestDistance);     
        // leveltype already defaults to CommonLv, so this assignment hits the setter's equality
        // check and does nothing. The explicit switch and SwitchGameMode below do the first
        // environment setup instead.
        LevelType = LevelType.CommonLv;    
        switch (leveltype)
        {
            case LevelType.CommonLv:
                UpdateNormalLevelSceneEnvironment();
                break;
            case LevelType.Endless:
                UpdateNightLevelSceneEnvironment();
                break;
            case LevelType.SuperLevel:
               UpdateSuperLevelSceneEnvironment();
                break;
        }
        SwitchGameMode();
     }
     
    private GameObject SpownText;
    void Update()
    {
        // While CarMove reports isBossBired and the active model is body_mod_21, bullet speed and
        // lifetime are set to 110 and 1 every frame. These replace the 500 and 0.05 that GameStart
        // gives that model.
        if(CarMove._instance.isBossBired == true && _instance.playerskillMan.name == "body_mod_21")
        {
            Test._instance.BulletSpeed = 110;//子弹速度
            Test._instance.BulletDestroyTime = 1f;//子弹时间
        }
        // Press and release are only watched once ShowGuideTwo has set isSecondImg. A press
        // changes the hint text and a release clears isGuide.
        if(Input.GetMouseButtonDown(0) && isSecondImg == true)
        {
            LittleHint.transform.GetComponent<Text>().text = "松手释放";//Cir_22
        }
       if (Input.GetMouseButtonUp(0) && isSecondImg == true)
       {
            isGuide = false;
        }
        // Re-resolves the active skill component every frame from the selected character. AllMan's
        // child index is secondId minus one, so secondId 5 selects child 4. GameStart,
        // GetPLayerSkill and GetShootLen read the result, so at least one Update must run after a
        // character change.
        playerskill = _instance.AllMan.transform.GetChild(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1).GetComponent<PlayerSkill>();
        playerskillMan = playerskill.gameObject;
        // A CurrentMode outside 0 to 2 leaves LevelType unchanged; values 0 to 2 go through the
        // setter, which ignores repeats.
        switch (DataCtrl.Instance.CurrentMode)
        {
            case 0:
                LevelType = LevelType.CommonLv;
                break;
            case 1:
                LevelType = LevelType.Endless;
                break;
            case 2:
                LevelType = LevelType.SuperLevel;
                break;
            default:
                break;
        }
            
    }
    /// <summary>
    /// 关卡改变整个场景的环境
    /// </summary>
    public void UpdateNormalLevelSceneEnvironment()
    {
        // Each Update* helper reads leveltype, so this must be called after the field is set, as
        // the LevelType setter and Start do.
        UpdateSceneFog();
        UpdateCamaera();
        UpdateLigt();
        UpdateFirstBoardMat();
        UIManager._instance.ChangeScene();
        // Super and endless landscapes are torn down only when their manager object is still
        // active in the hierarchy.
        if (SuperManager.activeInHierarchy)
        {
            SuperUIMsg._instance.DesotryLandScape();
        }
        if (EndLessManager.activeInHierarchy)
        {
            EndLessLevel.Instance.DestoryLandScape();
        }        
    }
    public void UpdateNightLevelSceneEnvironment()
    {
        UpdateSceneFog();
        UpdateLigt();
        UpdateCamaera();
        UpdateFirstBoardMat();
        if (SuperManager.activeInHierarchy)
        {
            SuperUIMsg._instance.DesotryLandScape();
        }
        // Unlike the normal path, this clears UIManager's landscape and activates EndLessManager
        // before EndLessLevel builds its own.
        UIManager._instance.DesotryLandScape();
        EndLessManager.SetActive(true);
        EndLessLevel.Instance.ChangeLandScape();
    }
    public void UpdateSuperLevelSceneEnvironment()
    {

        UpdateSceneFog();
        UpdateLigt();
        UpdateCamaera();
        UpdateFirstBoardMat();
        // Same pattern as the night path: the normal landscape is cleared and the endless one torn
        // down if present. SuperManager is then activated before SuperUIMsg chooses its landscape.
        UIManager._instance.DesotryLandScape();
        if (EndLessManager.activeInHierarchy)
        {
            EndLessLevel.Instance.DestoryLandScape();
        }        
        SuperManager.SetActive(true);
        SuperUIMsg._instance.ChoseLandScape();

    }
    /// <summary>
    /// 改变第一块板子
    /// </summary>
    public void UpdateFirstBoardMat()
    {
        // CommonLv re-reads LevelNum from PlayerPrefs (1 when unset) and walks two tables:
        // StageList[LevelNum - 1] gives combination_id, and SceneEnvData[combination_id - 1] gives
        // BoardMatID_One. For level 3 with combination_id 4 and BoardMatID_One 7, the material
        // loaded is RoadMaterials/Scenario_7_road_1. LevelNum and combination_id must both be at
        // least 1.
        switch (leveltype)
        {
            case LevelType.CommonLv:
                UIManager._instance.LevelNum = PlayerPrefs.GetInt(DataObject.LevelNum_Key, 1);
                Material mattemp = Resources.Load<Material>("RoadMaterials/Scenario_" + GameDefaultDataManager.Instance.SceneEnvData[(InitData.stageData.StageList[UIManager._instance.LevelNum - 1].combination_id - 1)].BoardMatID_One + "_road_1");
                FirstBoad.GetComponent<Renderer>().material = mattemp;
                break;
            case LevelType.Endless:
                FirstBoad.GetComponent<Renderer>().material = NightBoad;
                break;
            case LevelType.SuperLevel:
                FirstBoad.GetComponent<Renderer>().material = SuperRoad;
                break;
          
        }
    }
    /// <summary>
    /// 更换相机背景色
    /// </summary>
    public void UpdateCamaera()
    {
        // Tweens the camera background to the mode's colour over one second. CommonLv uses the
        // same stage lookup as UpdateFirstBoardMat, Endless uses the dark-mode entry, and
        // SuperLevel uses the fixed entry SceneEnvData[10], so that table needs at least 11 rows.
        switch (LevelType)
        {
            case LevelType.CommonLv:
                 UIManager._instance.LevelNum = PlayerPrefs.GetInt(DataObject.LevelNum_Key, 1);
                CameraAnimation(GameDefaultDataManager.Instance.SceneEnvData[(InitData.stageData.StageList[UIManager._instance.LevelNum - 1].combination_id - 1)].BackGroundColor);
                break;
            case LevelType.Endless:
                CameraAnimation(GameDefaultDataManager.Instance.DarkModeSceneEnvironment.BackGroundColor);
                break;
            case LevelType.SuperLevel:
                CameraAnimation(GameDefaultDataManager.Instance.SceneEnvData[10].BackGroundColor);
                break;
        }
    }
    /// <summary>
    /// 更改平行光
    /// </summary>
    Tween tweenLight;
    /// <summary>
    /// Starts from the light's current intensity and tweens for one second. CommonLv and SuperLevel
    /// re-enable the light and raise it to 1; Endless lowers it to 0 and disables the light only
    /// when the fade completes. The previous light tween is killed first, so an older tween stops
    /// writing the intensity.
    /// </summary>
    public void UpdateLigt()
    {       
        float originLightIntensity = LightDefault.intensity;
        if (tweenLight != null)
        {
            tweenLight.Kill();
            tweenLight = null;
        }
        switch (leveltype)
        {
            case LevelType.CommonLv:
                LightDefault.enabled = true;
                tweenLight = DOTween.To(() => originLightIntensity, x => LightDefault.intensity = x, 1f, 1);
                break;
            case LevelType.Endless:

                tweenLight = DOTween.To(() => originLightIntensity, x => LightDefault.intensity = x, 0f, 1).OnComplete(() =>
                {
                    LightDefault.enabled = false;
                });
                break;
            case LevelType.SuperLevel:
                LightDefault.enabled = true;
                tweenLight = DOTween.To(() => originLightIntensity, x => LightDefault.intensity = x, 1f, 1);
                break;
        }
    }
    /// <summary>
    /// 更改场景雾效，将环境光更改为渐变
    /// </summary>
    Tween tweenAmbient;
    public void UpdateSceneFog()
    {
        // The ambient tween is killed when switching to a non-Endless mode, so it stops writing
        // ambientGroundColor once the ambient mode is back on Skybox.
        if (leveltype != LevelType.Endless)
        {
            if (tweenAmbient != null)
            {
                tweenAmbient.Kill();
                tweenAmbient = null;
            }
        }  
        switch (leveltype)
        {
            // Ambient light comes from the default skybox, with LightDefault as its sun. Fog
            // colour and distances come from the stage's SceneEnvData row, found the same way as
            // in UpdateFirstBoardMat.
            case LevelType.CommonLv:
                UIManager._instance.LevelNum = PlayerPrefs.GetInt(DataObject.LevelNum_Key, 1);
                RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Skybox;
                RenderSettings.skybox = SkyBoxDefaultMat;
                RenderSettings.sun = LightDefault;
                RenderSettings.fog = true;
                FogAnimation(GameDefaultDataManager.Instance.SceneEnvData[(InitData.stageData.StageList[UIManager._instance.LevelNum - 1].combination_id - 1)].FogColor, GameDefaultDataManager.Instance.SceneEnvData[(InitData.stageData.StageList[UIManager._instance.LevelNum - 1].combination_id - 1)].FogStart, GameDefaultDataManager.Instance.SceneEnvData[(InitData.stageData.StageList[UIManager._instance.LevelNum - 1].combination_id - 1)].FogEnd);
                break;
            // Endless switches to flat ambient and tweens the ground colour to the dark-mode value
            // over one second. It then turns on the endless lights and fades the fog to the
            // dark-mode settings.
            case LevelType.Endless:
                RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
                var originambientColor=RenderSettings.ambientGroundColor;
                tweenAmbient = DOTween.To(() => originambientColor, x => RenderSettings.ambientGroundColor = x, GameDefaultDataManager.Instance.DarkModeSceneEnvironment.AmbientColor, 1);
                EndLessManager.GetComponent<EndLessLevel>().LightOpen();
                FogAnimation(GameDefaultDataManager.Instance.DarkModeSceneEnvironment.FogColor, GameDefaultDataManager.Instance.DarkModeSceneEnvironment.FogStart, GameDefaultDataManager.Instance.DarkModeSceneEnvironment.FogEnd,()=> {
                   
                });
                break;
            // SuperLevel uses skybox ambient like CommonLv, but takes its fog from the fixed row
            // SceneEnvData[10].
            case LevelType.SuperLevel:
                RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Skybox;
                RenderSettings.skybox = SkyBoxDefaultMat;
                RenderSettings.sun = LightDefault;
                RenderSettings.fog = true;
                FogAnimation(GameDefaultDataManager.Instance.SceneEnvData[10].FogColor, GameDefaultDataManager.Instance.SceneEnvData[10].FogStart, GameDefaultDataManager.Instance.SceneEnvData[10].FogEnd);
                break;
        }
    }
    /// <summary>
    /// Fog colour, start and end tweens used by FogAnimation; FogTweenCa belongs to
    /// CameraAnimation.
    /// </summary>
    Tween FogTweenC;
    Tween FogTweenS;
    Tween FogTweenE;
    Tween FogTweenCa;
    /// <summary>
    /// Tweens fog colour, start distance and end distance from their current values to the targets
    /// over one second. Earlier fog tweens are killed first, so a quick mode change does not leave
    /// two tweens writing RenderSettings. The optional callback fires when the end-distance tween
    /// completes and is skipped when null; a tween killed by a later call does not complete, so its
    /// callback never fires.
    /// </summary>
    void FogAnimation(Color toColor,float start,float end,Action callBack= null)
    {
        // Start values are captured once; each tween's getter returns the captured value.
        Color originColor = RenderSettings.fogColor;
        float originStart = RenderSettings.fogStartDistance;
        float originEnd = RenderSettings.fogEndDistance;
        if (FogTweenC != null)
        {
            FogTweenC.Kill();
            FogTweenC = null;
        }

        if (FogTweenS != null)
        {
            FogTweenS.Kill();
            FogTweenS = null;
        }
        if (FogTweenE != null)
        {
            FogTweenE.Kill();
            FogTweenE = null;
        }
        FogTweenC = DOTween.To(() => originColor, x => RenderSettings.fogColor = x, toColor, 1f);
        FogTweenS = DOTween.To(() => originStart, x => RenderSettings.fogStartDistance = x, start, 1f);
        FogTweenE = DOTween.To(() => originEnd, x => RenderSettings.fogEndDistance = x, end, 1).OnComplete(() =>
        {
            if (callBack!=null)
            {
                callBack();
            }
        });
    }
    /// <summary>
    /// Kills the previous background tween before starting a new one, so only the latest target
    /// colour ends up in cameras.backgroundColor after the one-second tween.
    /// </summary>
    void CameraAnimation(Color toColor) {
        if (FogTweenCa != null)
        {
            FogTweenCa.Kill();
            FogTweenCa = null;
        }        
        Color originColor = RenderSettings.fogColor;
        FogTweenCa = DOTween.To(() => originColor, x => cameras.backgroundColor = x, toColor, 1f);
    }
    /// <summary>
    /// 改变场景模式下的材质
    /// </summary>
    public void UpdateSceneMat()
    {
        switch (leveltype)
        {
            case LevelType.CommonLv:
                break;
            case LevelType.Endless:
                break;
            case LevelType.SuperLevel:
                break;
           
        }
    }
    #region 切换游戏模式相关
    /// <summary>
    /// 游戏切换模式
    /// </summary>
    public void Test1()
    {
        // Test1, Test2 and Test3 force a mode through the setter. Update reassigns LevelType from
        // DataCtrl.Instance.CurrentMode on the next frame, so a forced mode that disagrees with
        // CurrentMode is replaced one frame later. For example, Test2 while CurrentMode is 0 ends
        // back at CommonLv.
        LevelType = LevelType.CommonLv;        
    }
    public void Test2()
    {
        LevelType = LevelType.Endless;
    }
    public void Test3()
    {
        LevelType = LevelType.SuperLevel;
    }
    #endregion
    /// <summary>
    /// For CommonLv, GameStart overwrites both distances from GetShootLen: a range of 100 gives 76
    /// here and 100 for OldTuZicantAttackDistance.
    /// </summary>
    public float cantAttackDistance = 60;
    public float OldTuZicantAttackDistance = 80;
    private Transform player;
    [Header("定义所有人物的父物体")]
    public GameObject AllMan;
    /// <summary>
    /// 定义玩家属性
    /// </summary>
    public float throwFoce; //玩家子弹速度
    public float skill; //充能速度
    public float generation;//发射子弹个数
    public float speed; //奔跑速度
    /// <summary>
    /// ShowGameUI turns on the normal button for CommonLv and SuperLevel, and the endless one for
    /// Endless.
    /// </summary>
    public GameObject CleanScreenButtonNormal;
    public GameObject CleanScreenButtonEndless;
    /// <summary>
    /// Copies the selected ammo's throw force and bullet count, and the selected character's charge
    /// rate and run speed, into these fields. GameStart calls it before pushing the values into
    /// Test, and ShowSkillUI later uses skill as the charge target.
    /// </summary>
    public void ManShuXing()
    {
        throwFoce = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].bullet_throwforce;//玩家子弹速度
        // The character stats are looked up by the selected character index, while the ammo stats
        // use the selected ammo index.
        skill = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].chargerate;//充能速度
        generation = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_generation;//发射子弹个数
        // Stages with stage_type 4 ignore the character's move_speed and run at a fixed 30.
        // LevelNum must be at least 1 for the StageList lookup.
        if (InitData.stageData.StageList[UIManager._instance.LevelNum - 1].stage_type!=4)
        {
            speed = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].move_speed;//奔跑速度
        }
        else
        {
            speed = 30;
        }
 
    }
    /// <summary>
    /// 跑的路线长度
    /// </summary>
    /// <returns></returns>
    public float GetShootLen()
    {
        // body_mod_21 gets a fixed 110; other models get speed times lifetime, for example 50 × 2
        // = 100. The name check takes priority over the stored Test values, so the 500 × 0.05 = 25
        // that GameStart gives body_mod_21 is not used here.
        if (playerskillMan.name == "body_mod_21")
        {
            return 110;
        }
        else
        {
            return Test._instance.BulletSpeed * Test._instance.BulletDestroyTime;
        }
        
    }

    public int SkillNum;
    public GameObject LJman_One;
    public GameObject LJman_Two;
    //定义随机的人物
    public int randomWanManNum_Left;
    public int randomWanManNum_Right;
    //定义随机武器
    public int RedSufaceManNum;
    public int PlayerLifeCount;
    /// <summary>
    /// 点击新游戏开始按钮     
    /// </summary>
    public void GameStart()
    {
        // Much stronger pull than Unity's default gravity of -9.81 on y.
        Physics.gravity = new Vector3(0, -60, 0);//调节人物左右移动
        // Both total and current HP start at the selected ammo's character_hp, so a run begins at
        // full health. BossAttack clamps hits against the same value.
        HpManager._instance.totalHP = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].character_hp;//设置总血量
        HpManager._instance.BloodsStage = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].character_hp;//设置当前血量
        //拿到不同材质的血条设置
        HpManager._instance.hpBg = HpManager._instance.PLayerHpImage.transform.GetComponent<Image>();
        // The HP bar image needs child 0 and that child's own child 0; they become hpCurrent and
        // hpGradient.
        HpManager._instance.hpCurrent = HpManager._instance.PLayerHpImage.transform.GetChild(0).GetComponent<Image>();
        HpManager._instance.hpGradient = HpManager._instance.PLayerHpImage.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        // Portrait sprites are indexed by secondId - 1, the same offset used for AllMan's
        // children.
        HpManager._instance.Head.sprite = UIRewads.Instance.CharSelectSprites[DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1];
        PLayerManName.text = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].nameCn;
        UserGuideCtrl.Instance.SetUserGuideStep();
        AmmoMod.Instance.HideAmmo();
        // Must run before the Test fields are set below, because those are copied from throwFoce,
        // generation and speed.
        ManShuXing();
        // playerskillMan is whatever the last Update resolved. For body_mod_21, bullets get speed
        // 500 and lifetime 0.05 instead of the ammo values.
        if (playerskillMan.name == "body_mod_21")
        {
            Test._instance.BulletSpeed = 500;//子弹速度
        }
        else
        {
            Test._instance.BulletSpeed = throwFoce;
        }
        if(playerskillMan.name == "body_mod_37")
        {
            SBDeff.gameObject.SetActive(true);
           
        }
        
        Test._instance.BulletInstance = generation;//子弹个数
        Test._instance.PLayerMoveSpeed = speed;//玩家移动速度
        if (playerskillMan.name == "body_mod_21")
        {
            Test._instance.BulletDestroyTime = 0.05f;
        }
        else
        {
            Test._instance.BulletDestroyTime = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_fadetime;//子弹时间
        }

        Test._instance.BulletAttack = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].ATK;//子弹攻击力
        switch (leveltype)
        {
            case LevelType.CommonLv:
                // cantAttackDistance is 24 less than the shooting range, and
                // OldTuZicantAttackDistance equals it.
                cantAttackDistance = GetShootLen()-24;
                OldTuZicantAttackDistance = GetShootLen();
                // Turns on the second skill guide only on level 2, and only until PassSkillGuide
                // has been saved as 1.
                if (DataCtrl.Instance.PassSkillGuide == 0 && UIManager._instance.LevelNum == 2)
                {
                   isGuide = true;
                }
                //一上去就随机出暗器万人阵左右方队友  
                RandomLeftAndRight();             
                SceneNames.gameObject.SetActive(false);
                UIManager._instance.SceneNamePos.gameObject.SetActive(false);
                UIManager._instance.FirestBroad.gameObject.SetActive(false);                              
                UtilsCtrl.Instance.ShowMenuMod(DataCtrl.Instance.SelectedCharacter);

                // The selected model is moved to local z -1.5 at unit scale under AllMan.
                AllMan.transform.GetChild(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1).transform.localPosition = new Vector3(0, 0, -1.5f);
                AllMan.transform.GetChild(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1).transform.localScale = new Vector3(1, 1, 1);
                UIManager._instance.PassLVrecord.text = "得分：" + DataCtrl.Instance.PassLVrecord.ToString();
                DataCtrl.Instance.GameState = GameStatus.GAMING;
                playerskill = _instance.AllMan.transform.GetChild(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1).GetComponent<PlayerSkill>();
                AudioCtrl.Instance.PlaySfx(AudioSFXType.START);
                DataCtrl.Instance.CurrentMode = 0;
                // GetPLayerSkill needs playerskill, and ShowSkillUI needs the skill value from
                // ManShuXing; both are set by this point.
                GetPLayerSkill();
                UtilsCtrl.Instance.uiMenuObj.GetComponent<UIMenu>().GetDebugLevel();
                UIManager._instance.Preinit();
                UIManager._instance.HideGameStartBtn();
                // The steps above run right away; everything inside the callback runs when
                // UIGuideLevel.GameStart invokes it.
                GetComponent<UIGuideLevel>().GameStart(()=> {
                    UtilsCtrl.Instance.RecordGameTimeStart();
                    UIManager._instance.GameStart();
                    TTManager.Instance.TTEventStartPlay(UIManager._instance.LevelNum,"普通模式", UIManager._instance.LevelNum, DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId);
                    // Only landscapes 0, 1 and 2 are reset to their stored positions and scales;
                    // any later entries in the array keep theirs.
                    for (int i = 0; i < UIManager._instance.landScapes.Length; i++)
                    {
                        if (i == 0)
                        {
                            UIManager._instance.landScapes[0].transform.position = UIManager._instance.NoUpLandScapes1;
                            UIManager._instance.landScapes[0].transform.localScale = UIManager._instance.NoUpLandScapesScale1;
                        }
                        else if (i == 1)
                        {
                            UIManager._instance.landScapes[1].transform.position = UIManager._instance.NoUpLandScapes2;
                            UIManager._instance.landScapes[1].transform.localScale = UIManager._instance.NoUpLandScapesScale2;
                        }
                        else if (i == 2)
                        {
                            UIManager._instance.landScapes[2].transform.position = UIManager._instance.NoUpLandScapes3;
                            UIManager._instance.landScapes[2].transform.localScale = UIManager._instance.NoUpLandScapesScale3;
                        }

                    }
                    // The run's lose and pass counters are copied from DataCtrl.
                    UIManager._instance.CurrentLvLoseTime = DataCtrl.Instance.LevelLosePass;
                    UIManager._instance.PassLVnum = DataCtrl.Instance.First_LevelLosePass;
                    UIManager._instance.mound.SetActive(false);
                    FirstBoad.GetComponent<MeshRenderer>().enabled = false;
                    Car._instance.CameraStartAnimation();
                    Car._instance.LightStartAnimation();
                    PLayerRun();
                    UIManager._instance.isInputStartGame = true;
                    // When SuperMode.Instance.Infinite is 1, the skill starts with AddEnergyNum
                    // 400, matching CloseGuideOne.
                    if (SuperMode.Instance.Infinite == 1)
                    {
                        playerskill.AddEnergyNum = 400;
                    }
                });                                
                break;
            case LevelType.Endless:
                // CurrentMode is set to 1 and wingmen are rolled before the ticket check, so both
                // change even when CheckTickets fails and the run does not start. ShowGameUI still
                // runs after the switch in that case.
                DataCtrl.Instance.CurrentMode = 1;
                RandomLeftAndRight();
                if (UtilsCtrl.Instance.uiMenuObj.GetComponent<UIMenu>().CheckTickets())
                {

                    EndLessLevel.Instance.isStartEndLessGame = true;
                    SceneNames.gameObject.SetActive(false);
                    UIManager._instance.SceneNamePos.gameObject.SetActive(false);
                    UIManager._instance.FirestBroad.gameObject.SetActive(false);                    
                    UtilsCtrl.Instance.ShowMenuMod(DataCtrl.Instance.SelectedCharacter);
                    AllMan.transform.GetChild(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1).transform.localPosition = new Vector3(0, 0, -1.5f);
                    AllMan.transform.GetChild(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1).transform.localScale = new Vector3(1, 1, 1);
                    GetPLayerSkill();
                    DataCtrl.Instance.GameState = GameStatus.GAMING;
                    UtilsCtrl.Instance.AddDailyTaskTime(DailyTaskType.SpecialModePlayTime, 1);
                    UIManager._instance.HideGameStartBtn();
                    // Endless swaps in the dark-mode skybox and sun and turns fog off for the run.
                    RenderSettings.skybox = GameDefaultDataManager.Instance.DarkModeSceneEnvironment.SkyBoxMat;
                    RenderSettings.sun = GameDefaultDataManager.Instance.DarkModeSceneEnvironment.Sun;
                    RenderSettings.fog = false;
                    EndLessManager.GetComponent<EndLessLevel>().ShowUI();
                    EndLessManager.GetComponent<EndLessLevel>().PreInit();
                    // Each colour channel of the ambient sky colour is divided by 100, so 0.5
                    // becomes 0.005; alpha is left unchanged.
                    var originambientColor =RenderSettings.ambientSkyColor;
                    originambientColor.r = originambientColor.r / 100f;
                    originambientColor.g = originambientColor.g / 100f;
                    originambientColor.b = originambientColor.b / 100f;
                    RenderSettings.ambientSkyColor = originambientColor;
                    // The endless run itself starts only if EndLessManager is still active when
                    // UIGuideEndless fires this callback.
                    EndLessManager.GetComponent<UIGuideEndless>().GameStart(()=> {
                        playerskill = _instance.AllMan.transform.GetChild(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1).GetComponent<PlayerSkill>();
                        AudioCtrl.Instance.PlaySfx(AudioSFXType.START);
                        if (EndLessManager.activeInHierarchy)
                        {
                            UtilsCtrl.Instance.RecordGameTimeStart();
                            EndLessManager.GetComponent<EndLessLevel>().GameStart();
                        }
                        // While the endless guide is unfinished, the callback stops here, after
                        // EndLessLevel.GameStart. The resurrection wiring, camera and light intros
                        // and PLayerRun are then skipped.
                        if (leveltype == LevelType.Endless && UIManager._instance.isGuideOver == false)
                        {
                            return;
                        }
                        // With lives left, the resurrection button is wired to PLayerResurgence
                        // and the heart is shown. Otherwise LookTvUI is shown and the button is
                        // wired to LookTVPLayerResurgence.
                        if (DataCtrl.Instance.LifeAmount > 0)
                        {
                            UIManager._instance.BtnResurgence.onClick.AddListener(UIManager._instance.PLayerResurgence);
                            UIManager._instance.LittleHeart.SetActive(true);
                        }
                        else
                        {
                            UIManager._instance.LookTvUI.SetActive(true);
                            UIManager._instance.BtnResurgence.onClick.AddListener(UIManager._instance.LookTVPLayerResurgence);
                        }

                        UIManager._instance.mound.SetActive(false);
                        FirstBoad.GetComponent<MeshRenderer>().enabled = false;
                        Car._instance.CameraStartAnimation();
                        Car._instance.LightStartAnimation();
                        PLayerRun();
                        UIManager._instance.isInputStartGame = true;
                        if (SuperMode.Instance.Infinite == 1)
                        {
                            playerskill.AddEnergyNum = 400;
                        }
                    });            
                
                
                }
             
              
                break;
            case LevelType.SuperLevel:
                //一上去就随机出暗器万人阵左右方队友
                //万人阵需求修改，一直是蓝体将
                RandomLeftAndRight();
                DataCtrl.Instance.CurrentMode = 2;
                if (UtilsCtrl.Instance.uiMenuObj.GetComponent<UIMenu>().CheckTickets())
                {
                    SuperUIMsg._instance.isStartSuperGame = true;
                    SceneNames.gameObject.SetActive(false);
                    UIManager._instance.SceneNamePos.gameObject.SetActive(false);
                    UIManager._instance.FirestBroad.gameObject.SetActive(false);                    
                    UtilsCtrl.Instance.ShowMenuMod(DataCtrl.Instance.SelectedCharacter);
                    AllMan.transform.GetChild(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1).transform.localPosition = new Vector3(0, 0, -1.5f);
                    AllMan.transform.GetChild(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1).transform.localScale = new Vector3(1, 1, 1);                    
                    DataCtrl.Instance.GameState = GameStatus.GAMING;
                    playerskill = _instance.AllMan.transform.GetChild(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1).GetComponent<PlayerSkill>();
                    UtilsCtrl.Instance.AddDailyTaskTime(DailyTaskType.SpecialModePlayTime, 1);
                    AudioCtrl.Instance.PlaySfx(AudioSFXType.START);
                    UIManager._instance.HideGameStartBtn();
                    // Super mode reuses UIGuideLevel. Inside the callback, only the first three
                    // super landscapes get their stored positions, and their scales are not reset.
                    GetComponent<UIGuideLevel>().GameStart(() => {
                        if (SuperManager.activeInHierarchy)
                        {
                            UtilsCtrl.Instance.RecordGameTimeStart();
                            SuperManager.GetComponent<SuperUIMsg>().GameStart();
                            TTManager.Instance.TTEventStartPlay(UIManager._instance.LevelNum, "超级模式", UIManager._instance.LevelNum, DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId);
                        }
                        for (int i = 0; i < SuperUIMsg._instance.landScapes.Length; i++)
                        {
                            if (i == 0)
                            {
                                SuperUIMsg._instance.landScapes[0].transform.position = SuperUIMsg._instance.NoUpLandScapes1;

                            }
                            else if (i == 1)
                            {
                                SuperUIMsg._instance.landScapes[1].transform.position = SuperUIMsg._instance.NoUpLandScapes2;

                            }
                            else if (i == 2)
                            {
                                SuperUIMsg._instance.landScapes[2].transform.position = SuperUIMsg._instance.NoUpLandScapes3;

                            }
                        }
                        if (DataCtrl.Instance.LifeAmount > 0)
                        {
                            UIManager._instance.BtnResurgence.onClick.AddListener(UIManager._instance.PLayerResurgence);
                            UIManager._instance.LittleHeart.SetActive(true);
                        }
                        else
                        {
                            UIManager._instance.LookTvUI.SetActive(true);
                            UIManager._instance.BtnResurgence.onClick.AddListener(UIManager._instance.LookTVPLayerResurgence);
                        }
                        UIManager._instance.mound.SetActive(false);
                        FirstBoad.GetComponent<MeshRenderer>().enabled = false;
                        Car._instance.CameraStartAnimation();
                        Car._instance.LightStartAnimation();
                        PLayerRun();
                        UIManager._instance.isInputStartGame = true;
                    });                 
              
              
                }
              
                break;
        }
        // Runs for every mode, even when a ticket check failed.
        ShowGameUI();
    }
    void ShowGameUI(){
        // Buttons are shown only when OpenNewUserContent allows it; any leveltype other than the
        // three listed shows nothing.
        if (OpenNewUserContent.Instance.CanShowCleanScreen()){
            switch(leveltype)
            {
                case LevelType.CommonLv:
                    CleanScreenButtonNormal.SetActive(true);                 
                    break;
                case LevelType.SuperLevel:
                    CleanScreenButtonNormal.SetActive(true);
                    break;
                case LevelType.Endless:
                    CleanScreenButtonEndless.SetActive(true);
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 玩家开始跑 
    /// </summary>
    public void PLayerRun()
    {
        // CarMove's YinYing object is shown first. Everything after that needs an object named
        // PLayerNow(Clone) in the scene; without it, nothing more happens.
        CarMove._instance.YinYing.SetActive(true);        
        if(GameObject.Find("PLayerNow(Clone)") != null)
        {
            player = GameObject.Find("PLayerNow(Clone)").transform;
            // The CXK model uses its own setup: ToRun, then child 3 is placed, scaled and
            // animated, and child 2 is shown.
            if (playerskillMan.name == "CXK")
            {

                playerskillMan.GetComponent<PLayerModleAnimator>().ToRun();
                playerskillMan.transform.GetChild(3).transform.localPosition = new Vector3(-0.89f, 2.34f, -0.38f);
                playerskillMan.transform.GetChild(3).transform.localScale = new Vector3(1, 1, 1);
                playerskillMan.transform.GetChild(3).GetComponent<Animator>().enabled = true;
                playerskillMan.transform.GetChild(2).gameObject.SetActive(true);//打开技能蓄力图片
            }
            else
            {
                // Other models are turned to face forward, and child 1 of the player's first child
                // is hidden. The shared Body_Ani controller is loaded from Resources and assigned
                // before AllPLayerModleRun sets the run bool, so the bool lands on the new
                // controller.
                playerskillMan.transform.transform.rotation = Quaternion.Euler(0,0,0);
                player.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);                
                RuntimeAnimatorController runs = Resources.Load("Prefabs/AllPLayerPrefabs/AllAnimator/Body_Ani") as RuntimeAnimatorController; //写路径
                playerskillMan.transform.GetComponent<Animator>().runtimeAnimatorController = runs;
                AllPLayerModleRun();
                playerskillMan.transform.GetChild(2).gameObject.SetActive(true);//打开技能蓄力图片
              

            }

        }     
    }
    public void AllPLayerModleRun()
    {
        // Maps the model name to the animator bool that plays its run; an unmatched name falls
        // back to Run. Every branch except body_mod_38 sets MoTuo false, and body_mod_38 sets only
        // MoTuo true. body_mod_16 and body_mod_39 are also lifted to local y 1, and body_mod_11
        // and body_mod_44 share the RenZhe bool.
        if(playerskillMan.name == "body_mod_10")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("MaLiAao", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo",false);
        }
        else if (playerskillMan.name == "body_mod_16")
        {
            playerskillMan.transform.localPosition = new Vector3(playerskillMan.transform.localPosition.x,1,playerskillMan.transform.localPosition.z);
            playerskillMan.transform.GetComponent<Animator>().SetBool("LongZhu", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_11")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("RenZhe", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if(playerskillMan.name == "body_mod_32")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("NiuTou", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);

        }
        else if (playerskillMan.name == "body_mod_38")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", true);

        }
        else if (playerskillMan.name == "body_mod_33")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("QingWa", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_31")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("JuXie", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_05")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("PinkKongLong", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_12")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("MeiXi", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_08")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("JieBa", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_36")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("AoTuMan", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_28")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("PianFuXia", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_13")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("ShenQiSiXia", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_04")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("GangTieXia", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_39")
        {
            playerskillMan.transform.localPosition = new Vector3(playerskillMan.transform.localPosition.x, 1, playerskillMan.transform.localPosition.z);
            playerskillMan.transform.GetComponent<Animator>().SetBool("ZhiZhuXia", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_19")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("BuOu", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_40")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("MeiGuoDuiZhang", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_20")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("NanGuaTou", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_26")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("DaHuang", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_06")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("BaXiDui", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_07")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("LvDengXia", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_17")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("LvJuRen", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }

        else if (playerskillMan.name == "body_mod_45")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("ZhaDanRen", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_55")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("PaoPaoKaDingChe", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_56")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("NaiChaRen", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_57")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("GaoDa", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_44")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("RenZhe", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else if (playerskillMan.name == "body_mod_59")
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("DuoLaAMeng", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }
        else
        {
            playerskillMan.transform.GetComponent<Animator>().SetBool("Run", true);
            playerskillMan.transform.GetComponent<Animator>().SetBool("MoTuo", false);
        }

    }
    
    /// <summary>
    /// 换装
    /// </summary>
    public void AllModMan(bool TrueOrFalse)
    {
        // true swaps in the alternate look. For most listed models child 3 is shown and child 0
        // hidden; body_mod_21 and body_mod_03 only show child 3 (body_mod_03 also drops to local y
        // -2), body_mod_04 shows children 3 to 6, and body_mod_39 shows CarMove's ZhiZhuSi
        // instead. Names not listed are left alone.
        if(TrueOrFalse == true)
        {
            if (playerskillMan.name == "body_mod_21")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_02")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_01")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_09")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_30")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_27")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_14")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_15")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_22")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_23")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_39")
            {
               
                CarMove._instance.ZhiZhuSi.gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_03")
            {
                playerskillMan.transform.localPosition = new Vector3(playerskillMan.transform.localPosition.x, -2, playerskillMan.transform.localPosition.z);
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_24")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_58")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_04")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(4).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(5).gameObject.SetActive(true);
                playerskillMan.transform.GetChild(6).gameObject.SetActive(true);

            }
        }
        else {
            // false reverses the same changes name by name and puts body_mod_03 back at local y 0.
            // For body_mod_39 it also sets CarMoveObj's BoxCollider to 2.3 × 3 × 2.3, which the
            // true branch does not touch.
            if (playerskillMan.name == "body_mod_21")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_02")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_01")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_09")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_30")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_27")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_14")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_15")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_22")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_23")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_24")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_39")
            {
                _instance.CarMoveObj.transform.GetComponent<BoxCollider>().size = new Vector3(2.3f, 3, 2.3f);
                CarMove._instance.ZhiZhuSi.gameObject.SetActive(false);
            }
            else if (playerskillMan.name == "body_mod_03")
            {
                playerskillMan.transform.localPosition = new Vector3(playerskillMan.transform.localPosition.x, 0, playerskillMan.transform.localPosition.z);
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);

            }
            else if (playerskillMan.name == "body_mod_58")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (playerskillMan.name == "body_mod_04")
            {
                playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(4).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(5).gameObject.SetActive(false);
                playerskillMan.transform.GetChild(6).gameObject.SetActive(false);

            }
        }

    }
    /// <summary>
    /// 决定玩家技能
    /// </summary>
    public void GetPLayerSkill()
    {
        // The skill stays as it is while OpenNewUserContent does not allow skills.
        if (!OpenNewUserContent.Instance.CanUseSkill())
        {
            return;
        }
        // skillId 0 to 11 map to skill types; any other id leaves CurrentSkill at its previous
        // value. Ids 10 and 11 set EnergyUp and ScoreUp and leave the charge blink as it was.
        switch (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skillId)
        {
            case 0:
                playerskill.CurrentSkill = SkillType.None;
                UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(false);
                break;
            case 1:    //子弹大变大
                playerskill.CurrentSkill = SkillType.BulletLargen ;
                UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(true);
                break;
            case 2: //散子弹
                UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(true);
                playerskill.CurrentSkill = SkillType.ScatBullet;               
                break;
            case 3: //加速射击
                UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(true);
                playerskill.CurrentSkill = SkillType.RapidFire;
                break;
            case 4: //多方向射击
                playerskill.CurrentSkill = SkillType.ScatteringFire;
                UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(true);
                break;
            case 5: //瞬现
                playerskill.CurrentSkill = SkillType.flashBeforeOne;
                UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(true);
                break;
            case 6: //加速
                playerskill.CurrentSkill = SkillType.Sprint;
                UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(true);
                break;
            case 7://念力
                playerskill.CurrentSkill = SkillType.Psyesis;
                UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(true);
                break;
            case 8:
                playerskill.CurrentSkill = SkillType.Annihilate;
                UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(true);
                break;
            case 9: //四把大
                playerskill.CurrentSkill = SkillType.SiBaDa;
                UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(true);
                break;
            case 10://生命爆炸
                playerskill.CurrentSkill = SkillType.EnergyUp;
                break;
            case 11: //积分预览
                playerskill.CurrentSkill = SkillType.ScoreUp;
                break;


        }
        // Chargeable skills (anything except None, MoneyUp, EnergyUp and ScoreUp) get the blink
        // shown and their charge settings from ShowSkillUI.
        if (playerskill.CurrentSkill != SkillType.None && playerskill.CurrentSkill != SkillType.MoneyUp && playerskill.CurrentSkill != SkillType.EnergyUp && playerskill.CurrentSkill != SkillType.ScoreUp)
        {
            UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(true);
            ShowSkillUI();
        }

    }
    public void ShowSkillUI()
    {
        // Each chargeable skill resets AddEnergyNum to 1 and takes skill, the character's
        // chargerate from ManShuXing, as SumEnergyNum; passive skills and None change nothing.
        // GameStart calls this before its guide callback, so the callback's later AddEnergyNum =
        // 400 is not overwritten.
        switch(playerskill.CurrentSkill)
        {
           
            case SkillType.Sprint:
                playerskill.AddEnergyNum = 1;
                playerskill.SumEnergyNum = skill;
                break;
            case SkillType.BulletLargen:
                playerskill.AddEnergyNum = 1;
                playerskill.SumEnergyNum = skill;
                break;
            case SkillType.ScatBullet:
                playerskill.AddEnergyNum = 1;
                playerskill.SumEnergyNum = skill;
                break;
            case SkillType.RapidFire:
                playerskill.AddEnergyNum = 1;
                playerskill.SumEnergyNum = skill;
                break;
            case SkillType.ScatteringFire:
                playerskill.AddEnergyNum = 1;
                playerskill.SumEnergyNum = skill;

                break;
            case SkillType.Psyesis:
                playerskill.AddEnergyNum = 1;
                playerskill.SumEnergyNum = skill;
                break;
            case SkillType.Annihilate:
                playerskill.AddEnergyNum = 1;
                playerskill.SumEnergyNum = skill;
                break;
            case SkillType.flashBeforeOne:
                playerskill.AddEnergyNum = 1;
                playerskill.SumEnergyNum = skill;
                break;
            case SkillType.SiBaDa:
                playerskill.AddEnergyNum = 1;
                playerskill.SumEnergyNum = skill;
                break;
            case SkillType.None:

                break;
            case SkillType.EnergyUp:

                break;
            case SkillType.ScoreUp:

                break;
            case SkillType.MoneyUp:

                break;
        }
    }
    /// <summary>
    /// 切换游戏模式
    /// </summary>
    public void SwitchGameMode()
    {
        // CommonLv closes the endless lights before deactivating EndLessManager, then hides
        // SuperManager. Endless acts only when EndLessManager is inactive or SuperManager is
        // active, and leaves only EndLessManager on. SuperLevel acts only when SuperManager is
        // already active; it closes the endless lights and hides EndLessManager.
        switch (leveltype)
        {
            case LevelType.CommonLv:
                if (EndLessManager.activeInHierarchy)
                {
                    EndLessManager.GetComponent<EndLessLevel>().LightClose();
             
                    EndLessManager.SetActive(false);        
             
                    
                }
                if (SuperManager.activeInHierarchy)
                {
                 
                    SuperManager.SetActive(false);
              
                   
                }              
                break;
            case LevelType.Endless:
                if (!EndLessManager.activeInHierarchy || SuperManager.activeInHierarchy)
                {
            
                    SuperManager.SetActive(false);
                    EndLessManager.SetActive(true);                 
            
                   
                }
                break;
            case LevelType.SuperLevel:
                if (SuperManager.activeInHierarchy)
                {
                    EndLessManager.GetComponent<EndLessLevel>().LightClose();
                    EndLessManager.SetActive(false);
                    SuperManager.SetActive(true);                   
                }
                break;

        }
    }
    /// <summary>
    /// 球赛镜头
    /// </summary>
    public void ResetVision()
    {
        // Children found at index 2 or higher during the loop are moved to the camera's parent, so
        // they stop moving with the camera; the first two children stay attached.
        for (int i = 0; i < Camera.main.transform.childCount; i++)
        {
            if (i > 1)
            {
                Camera.main.transform.GetChild(i).parent = Camera.main.transform.parent;
            }
        }

    }
     /// <summary>
     /// 无尽模式下UI打开光源功能
     /// </summary>
    public void OpenUI()
    {
        // Does nothing outside Endless.
        if(leveltype == LevelType.Endless)
        {
            EndLessLevel.Instance.UIOpenMovePointLight();
        }
    }
    /// <summary>
    /// 无尽模式下UI关闭光源功能
    /// </summary>
    public void CloseUI()
    {
        if (leveltype == LevelType.Endless)
        {
            EndLessLevel.Instance.UICloseMovePointLight();
        }
    }
    public void CloseDropUI()
    {
        // In Endless this makes the same UIOpenMovePointLight call as OpenUI; other modes do
        // nothing.
        if (leveltype == LevelType.Endless)
        {
            EndLessLevel.Instance.UIOpenMovePointLight();
        }
    }

    /// <summary>
    /// 显示转盘抽奖
    /// </summary>
    public void ShowPrizeWheelRewardView()
    {
        // The wheel opens only if at least one gold or diamond ticket is held; the other ticket
        // counts are not checked.
        if (_instance.JinBiTicket > 0 || _instance.ZuanShiTicket > 0)
        {
            DialObj.GetComponent<Dial>().ShowDial();
        }     
    }
    public void CheckShowIntersititialAd(Action callback){
        // Ads show on levels 9, 12, 15 and so on: above 6 and a multiple of 3. The callback runs
        // only through the ad's completion, so on other levels it is never called, and callers
        // cannot rely on it to continue.
        if (UIManager._instance.LevelNum > 6 && UIManager._instance.LevelNum % 3 == 0){
            ADManager.Instance.ShowNativeIntersititialAd(()=>{
                if (callback != null){
                    callback();
                }
            });
        }
    }
    /// <summary>
    /// 无尽模式判断死亡之后光源回到主光灯
    /// </summary>
    public void EndlessGameOverUILightChangeToDirecLight()
    {
        // Switches lighting back without a tween: the endless lights go off, and LightDefault is
        // turned on at intensity 1.5 and rotated to (30, 0, -16.512).
        EndlessLigthPoint1.gameObject.SetActive(false);
        EndlessLigthPoint2.gameObject.SetActive(false);
        EndlessLigthSpot.gameObject.SetActive(false);
        LightDefault.enabled = true;
        LightDefault.intensity = 1.5f;
        LightDefault.transform.rotation = Quaternion.Euler(30, 0, -16.512f);
        LightDefault.gameObject.SetActive(true);
    }
    //使用伙伴暗器
    public void RandomLeftAndRight()
    {
        // Random.Range with ints excludes the upper bound, so each side gets a value from 1 to
        // AllMan.Length - 1. The spawn methods subtract 1, so with 5 prefabs the indices used are
        // 0 to 3. The two sides are rolled independently and may match.
        randomWanManNum_Left = UnityEngine.Random.Range(1, WingWanManager._instance.AllMan.Length);
        randomWanManNum_Right = UnityEngine.Random.Range(1, WingWanManager._instance.AllMan.Length);
      
    }
    public void InstanceWanMan_Lieft()
    {
        // Spawns two copies of the left prefab as following wingmen, 20 units behind FollowPosOne
        // and FollowPosTwo on z. The second copy is marked LeftOrRight 1, and both are parented to
        // PLayerModle, keeping their world positions. LJman_One and LJman_Two point at the new
        // pair, and RedSufaceManNum records the prefab number.
        GameObject ManObj = Instantiate(WingWanManager._instance.AllMan[randomWanManNum_Left-1]);
        GameObject manObjChild = Instantiate(WingWanManager._instance.AllMan[randomWanManNum_Left - 1]);
        ManObj.transform.GetComponent <WingMan>().MoveType = WingmanMoveType.FollowMove;
        manObjChild.transform.GetComponent<WingMan>().MoveType = WingmanMoveType.FollowMove; 
        ManObj.transform.position = new Vector3(FollowPosOne.transform.position.x,FollowPosOne.transform.position.y,FollowPosOne.transform.position.z-20);
        manObjChild.transform.position = new Vector3(FollowPosTwo.transform.position.x, FollowPosTwo.transform.position.y, FollowPosTwo.transform.position.z - 20);
        RedSufaceManNum = randomWanManNum_Left;

        ManObj.transform.GetComponent<WingMan>().isFollowPLayer = true;
        manObjChild.transform.GetComponent<WingMan>().isFollowPLayer = true;
        manObjChild.transform.GetComponent<WingMan>().LeftOrRight = 1;
        ManObj.transform.SetParent(PLayerModle.transform);
        manObjChild.transform.SetParent(PLayerModle.transform);
        LJman_One = ManObj;
        LJman_Two = manObjChild;
    }
    public void InstanceWanMan_Right()
    {
        // Spawns a single rotating wingman parented to CarMoveObj. It replaces LJman_One and
        // RedSufaceManNum but leaves LJman_Two unchanged.
        GameObject ManObj = Instantiate(WingWanManager._instance.AllMan[randomWanManNum_Right-1]);
        ManObj.transform.GetComponent<WingMan>().MoveType = WingmanMoveType.RotateMove;
        ManObj.transform.position = new Vector3(FollowPosOne.transform.position.x, FollowPosOne.transform.position.y, FollowPosOne.transform.position.z - 20);
        RedSufaceManNum = randomWanManNum_Right;
        ManObj.transform.GetComponent<WingMan>().isFollowPLayer = true;
        ManObj.transform.SetParent(CarMoveObj.transform);
        LJman_One = ManObj;
    }
    //将掉落的金币猪和钻石移动到Boss身上
    public void ShowBossEnd_PigOrDiamed()
    {
        // Spawns the reward 130 units ahead of PLayerNow(Clone) on z, starting at y -10, and
        // raises it to y 0 over one second; that player object must exist.
        GameObject EndPigOrDiamond = Instantiate(BossEndPig);
        EndPigOrDiamond.transform.position = new Vector3(0, -10, GameObject.Find("PLayerNow(Clone)").transform.position.z+130 );
        EndPigOrDiamond.transform.DOMoveY(0, 1);
    }

    

    /// <summary>
    /// 飘血更新
    /// </summary>
    public void CostHPUpdateUI(float hurtValue)
    {
        // Takes a pooled damage label from BulletManager; if the pool returns null, nothing is
        // shown. The label is placed at this GameManager's screen position minus (190, 350) and
        // shows the damage with a leading minus, so 25 becomes -25.
        Vector2 pos = Camera.main.WorldToScreenPoint(transform.position);
        GameObject uiScoreTemp = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.CubeHp);

        if (uiScoreTemp != null)
        {
            uiScoreTemp.transform.parent = GameObject.Find("Canvas/AllUIspecial/SpownText").transform;
            uiScoreTemp.GetComponent<Text>().text = "-" + hurtValue.ToString();
            uiScoreTemp.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x - 190, pos.y - 350, 0);
            uiScoreTemp.GetComponent<EffectPool>().Move();
        }
    }
    /// <summary>
    /// 技能增强
    /// </summary>
    /// <returns></returns>
    public int UseSkillReduceBossHp()
    {
        // Without an active rapid-bullet effect, damage is the plain bullet attack cut to an int.
        // With it, damage is BulletAttack × SkillValueList[i].BossAttack, truncated, where i
        // depends on the skill and the character's skill_se. For example, attack 33 with a
        // multiplier of 1.5 gives 49.5, returned as 49.
        if (_instance.playerskill.isRapidBulletEff)
        {
            switch (_instance.playerskill.CurrentSkill)
            {
                case SkillType.None:
                    return (int)Test._instance.BulletAttack;
                // BulletLargen reads rows 0, 13 and 14 for skill_se 1, 2 and 3, and row 0 for any
                // other level.
                case SkillType.BulletLargen:
                    if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                    {
                       return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[0].BossAttack);
                    }
                    if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[13].BossAttack);

                    }
                   if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[14].BossAttack);

                    }
                   else
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[0].BossAttack);

                    }
                    
                // ScatBullet reads rows 2, 15 and 16 for skill_se 1, 2 and 3, and row 2 otherwise.
                case SkillType.ScatBullet:
                    if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[2].BossAttack);
                    }
                    else if(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[15].BossAttack);
                    }
                    else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[16].BossAttack);
                    }
                    else
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[2].BossAttack);

                    }

                // RapidFire reads rows 1, 11 and 12 for skill_se 1, 2 and 3, and row 1 otherwise.
                case SkillType.RapidFire:
                    if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[1].BossAttack);
                    }
                    else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[11].BossAttack);
                    }
                    else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[12].BossAttack);
                    }
                    else
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[1].BossAttack);

                    }
                      
                // ScatteringFire ignores skill_se and always uses row 3.
                case SkillType.ScatteringFire:
                    return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[3].BossAttack);
                case SkillType.Psyesis:
                    if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[5].BossAttack);
                    }
                    else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[18].BossAttack);
                    }
                    else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[18].BossAttack);
                    }
                    else
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[5].BossAttack);

                    }
                    
                // Annihilate uses row 10 for skill_se 1 and row 7 for any other level.
                case SkillType.Annihilate:
                   if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[10].BossAttack);
                    }
                    else
                    {
                        return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[7].BossAttack);

                    }

                // SiBaDa ignores skill_se and uses row 8; any skill without a case deals plain
                // attack.
                case SkillType.SiBaDa:
                    return (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[8].BossAttack);
                default:
                    return (int)Test._instance.BulletAttack;
            }
        }
        else
        {
            return (int)Test._instance.BulletAttack;
        }
      
    }
    /// <summary>
    /// 更新表血UI
    /// </summary>
    /// <param name="hurtValue"></param>
    public void BiaoXue(int hurtValue,Transform CurrentObj)
    {
        // Viewport coordinates (0 to 1) are scaled to a 750 × 1334 layout and shifted by (50, 70),
        // so the screen centre (0.5, 0.5) lands at (425, 737). The label comes from the same pool
        // as CostHPUpdateUI, is resized to 150 × 150 and placed under SpownText, which Start must
        // have found first.
        Vector2 pos = Camera.main.WorldToViewportPoint(CurrentObj.transform.position);
        GameObject uiScoreTemp = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.CubeHp);
        if (uiScoreTemp != null)
        {
            uiScoreTemp.transform.SetParent(SpownText.transform);           
            uiScoreTemp.GetComponent<RectTransform>().sizeDelta=new Vector2(150,150);
            uiScoreTemp.GetComponent<Text>().text = "-" + hurtValue.ToString();
            uiScoreTemp.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x * 750 + 50, pos.y * 1334+70, 0);
            uiScoreTemp.GetComponent<EffectPool>().Move();
        }
    }
    /// <summary>
    /// 相机拉近
    /// </summary>
    public IEnumerator HFDistance()
    {
        // Waits two seconds of scaled time, then calls PLayCmaeraDis on _instance.
        yield return new WaitForSeconds(2f);

        _instance.PLayCmaeraDis();
    
    }
    /// <summary>
    /// 灵异声控盒，将视角拉近
    /// </summary>
    public void PLayCmaeraDis()
    {
        
        // Keeps the camera's x and y and sets its z to 25 units behind PLayerModle, so a model at
        // z 400 puts the camera at z 375.
        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, PLayerModle.transform.position.z - 25);
    }

    /// <summary>
    /// 现在关卡boss血量设置，修改为两种boss血量根据玩家射击子弹个数改变 
    /// 非飞机关卡boss伤害修改为玩家伤害5和10倍：
    /// 1.最后一个boss伤害量根据玩家子弹量修改
    /// 2.其他boss造成血量等于玩家射击子弹1颗50，5颗)
    /// 飞机关BOSS伤害修改为玩家伤害10和15倍*BOSS统一改动：
    /// 1.BOSS改动成根据背包子弹量确定
    /// 2.Boss造成的伤害等于玩家射击1颗伤害15，5颗15；/BOSS统一改动）
    /// </summary>
    /// <param name="SumHP"></param>
    /// <returns></returns>
    public int NoPlaneBossHp(int SumHP)
    {
        // Damage per bullet is BulletAttack / BulletInstance. BossTypeNum 1 keeps the result
        // between 5 and 20 times that, other boss types between 10 and 50 times; min holds the
        // larger bound and max the smaller. Once StatisticsBossLvDie is above 0, the input is
        // first cut to 30% of SumHP.
        int min;
        int max;
        if (DataCtrl.Instance.BossTypeNum == 1)
        {
            min = (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 20f);
            max = (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 5f);
        }
        else
        {
            min = (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 50f);
            max = (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 10f);
        }
        // Example: attack 100 over 5 bullets is 20 per bullet, so BossTypeNum 1 gives bounds of
        // 100 and 400. SumHP 1000 returns 400 before any boss-level death, and 300 after one,
        // since 30% of 1000 falls inside the bounds.
        if (DataCtrl.Instance.StatisticsBossLvDie > 0)
        {
            if (DataCtrl.Instance.BossTypeNum == 1)
            {
                if (SumHP * 0.3f >= min)
                {
                    return (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 20f);
                }
                else if (SumHP * 0.3f <= max)
                {
                    return (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 5f);
                }
                else
                {
                    return (int)(SumHP * 0.3f);
                }

            }
            else
            {
                if (SumHP * 0.3f >= min)
                {
                    return (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 50f);
                }
                else if (SumHP * 0.3f <= max)
                {
                    return (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 10f);
                }
                else
                {
                    return (int)(SumHP * 0.3f);
                }
            }

        }
        else
        {
            if (DataCtrl.Instance.BossTypeNum == 1)
            {
                if (SumHP >= min)
                {
                    return (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 20f);
                }
                else if (SumHP <= max)
                {
                    return (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 5f);
                }
                else
                {
                    return (int)SumHP;
                }

            }
            else
            {
                if (SumHP >= min)
                {
                    return (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 50f);
                }
                else if (SumHP <= max)
                {
                    return (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 10f);
                }
                else
                {
                    return (int)SumHP;
                }
            }
        }
    }
    /// <summary>
    /// 飞机关卡的boss伤害值和血量设置变更
    /// </summary>
    /// <param name="SumHP"></param>
    /// <returns></returns>
    public int PlaneBossHp(int SumHP)
    {
        // Same clamp with bounds of 5 and 15 times the per-bullet damage, named min and max in
        // that order; StatisticsBossLvDie above 0 again cuts SumHP to 30% first. With 20 per
        // bullet the bounds are 100 and 300. SumHP 1000 gives 300 with or without a death, while
        // SumHP 200 gives 200, or 100 after a death because 60 is below the floor.
        int max = (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 15f);
        int min = (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 5f);
        if (DataCtrl.Instance.StatisticsBossLvDie > 0)
        {
            if (SumHP * 0.3f >= max)
            {
                return (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 15f);
            }
            else if (SumHP * 0.3f <= min)
            {
                return (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 5f);
            }
            else
            {
                return (int)(SumHP * 0.3f);
            }
        }
        else
        {
            if (SumHP >= max)
            {
                return (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 15f);
            }
            else if (SumHP <= min)
            {
                return (int)(Test._instance.BulletAttack / Test._instance.BulletInstance * 5f);
            }
            else
            {
                return (int)(SumHP);
            }
        }
    }

    /// <summary>
    /// boss 造成伤害限制，飞机关boss伤害根据僚机数量确定，主线关区分僚机生效和不生效两种情况；
    /// </summary>
    /// <param name="bossattack"></param>
    public int BossAttack(int bossattack) 
    {
        // Clamps a boss hit to between a quarter and a half of the selected ammo's character_hp,
        // using integer division. With 1000 HP the range is 250 to 500: 700 becomes 500, 100
        // becomes 250 and 300 passes through. GameStart sets HpManager's total from the same
        // character_hp, so one clamped hit takes at most half a full bar.
        int Hpmax = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].character_hp / 2;
        int Hpmin = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].character_hp / 4;

        if (bossattack >= Hpmax)
        {
            return Hpmax;
        }
        else if (bossattack <= Hpmin)
        {
            return Hpmin;
        }
        else
        {
            return bossattack;
        }
    }
}
