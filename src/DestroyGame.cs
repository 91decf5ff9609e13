/*
 * Scores hits and charges the player's skill when tagged objects enter this trigger.
 * OnTriggerEnter first does bookkeeping on every entry, then, only while the round is neither over
 * nor won, branches on UIManager's level type and the other collider's tag. Level mode adds stage
 * score and skill energy, endless mode adds energy only, and the super level adds SuperUIMsg
 * score. Hit objects are deactivated with SetActive(false), and all shared state lives in other
 * components' static singletons, which must already exist when a trigger fires.
 */
using DG.Tweening;
using LitJson;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;

public class DestroyGame : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if several instances exist the last one to wake wins, and it is null
    /// before any Awake has run.
    /// </summary>
    public static DestroyGame _instance;
    private void Awake()
    {
        _instance = this;
    }

    public GameObject FlyEnd;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public Coroutine moneyAniCor;

    /// <summary>
    /// Unity calls this when another collider enters this trigger. The first three steps run for a
    /// collider of any tag, even after game over, so every entry counts toward AllEnemyNum and the
    /// shootObs daily task.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // Set before branching and cleared only in the Enemy and CubeBarrier branches of level and
        // endless modes; any other tag, and every super-level hit, leaves it true.
        CarMove._instance.isReduce = true;
        UIManager._instance.AllEnemyNum++;
        UtilsCtrl.Instance.AddDailyTaskTime(DailyTaskType.shootObs, 1);
        // MoneyPre objects are hidden whatever the game state, and no branch below matches their
        // tag.
        if (other.tag == "MoneyPre")
        {
            other.gameObject.SetActive(false);
        }
        if (!UIManager._instance.isGameOver && !UIManager._instance.isSuccess)
        {
            if (UIManager._instance.leveltype == LevelType.LevelMode)
            {
                if (other.tag == "Enemy")
                {
                    // This flag picks the score source: when set, score_dazhao from the current
                    // stage row is added and UseSkillDropEnemyCount grows; otherwise score_normal
                    // and DropEnemyCount. For example, score_normal 10 adds 10 to CurrentLvScore.
                    // StageList is indexed directly by LevelNum, so it needs a row for every level
                    // index.
                    if (GameManager._instance.playerskill.GetComponent<PlayerSkill>().isshifangjineng)
                    {
                        UIManager._instance.UseSkillDropEnemyCount += 1;
                        CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_dazhao;
                    }
                    else
                    {
                        UIManager._instance.DropEnemyCount += 1;
                        CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_normal;
                    }

                    // Energy grows only while the skill is not full. The bar is refreshed only if
                    // it is still not full after the increment, so the hit that fills it leaves
                    // the fill amount unchanged here. ReduceTime is reset only when energy was
                    // added.
                    if (!GameManager._instance.playerskill.IsFull)
                    {
                        GameManager._instance.playerskill.AddEnergyNum += 1;
                        if (!GameManager._instance.playerskill.IsFull)
                        {
                            UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;

                        }
                        CarMove._instance.ReduceTime = 0;
                    }
                    other.gameObject.SetActive(false);
                    CarMove._instance.isReduce = false;
                }
                // Barrier cubes get the same scoring and energy rules as the Enemy branch above.
                if (other.tag == "CubeBarrier")
                {
                    if (GameManager._instance.playerskill.GetComponent<PlayerSkill>().isshifangjineng)
                    {
                        UIManager._instance.UseSkillDropEnemyCount += 1;
                        CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_dazhao;
                    }
                    else
                    {
                        UIManager._instance.DropEnemyCount += 1;
                        CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_normal;
                    }
                    if (!GameManager._instance.playerskill.IsFull)
                    {
                        CarMove._instance.ReduceTime = 0;
                        GameManager._instance.playerskill.GetComponent<PlayerSkill>().AddEnergyNum += 1;
                        if (!GameManager._instance.playerskill.IsFull)
                        {
                            UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                        }
                    }
                    other.gameObject.SetActive(false);
                    CarMove._instance.isReduce = false;
                    return;
                }
            }
            else if (UIManager._instance.leveltype == LevelType.Endless)
            {
                // Endless mode adds no stage score and touches no drop counters; hits only feed
                // skill energy and are hidden.
                if (other.tag == "Enemy")
                {
                    if (!GameManager._instance.playerskill.IsFull)
                    {
                        CarMove._instance.ReduceTime = 0;
                        GameManager._instance.playerskill.GetComponent<PlayerSkill>().AddEnergyNum += 1;
                        if (!GameManager._instance.playerskill.IsFull)
                        {
                            UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                        }
                    }
                    other.gameObject.SetActive(false);
                    CarMove._instance.isReduce = false;
                }
                if (other.tag == "CubeBarrier")
                {
                    if (!GameManager._instance.playerskill.IsFull)
                    {
                        CarMove._instance.ReduceTime = 0;
                        GameManager._instance.playerskill.GetComponent<PlayerSkill>().AddEnergyNum += 1;
                        if (!GameManager._instance.playerskill.IsFull)
                        {
                            UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                        }
                    }
                    other.gameObject.SetActive(false);
                    CarMove._instance.isReduce = false;
                    return;
                }
            }
            else if (UIManager._instance.leveltype == LevelType.SuperLevel)
            {
                // The super level skips energy: each enemy or barrier hit adds the current
                // BarrierNum to Score, so with BarrierNum at 5, two hits add 10.
                if (other.tag == "Enemy")
                {
                    SuperUIMsg._instance.Score += SuperUIMsg._instance.BarrierNum;
                    other.gameObject.SetActive(false);
                }
                if (other.tag == "CubeBarrier")
                {
                    SuperUIMsg._instance.Score += SuperUIMsg._instance.BarrierNum;
                    other.gameObject.SetActive(false);
                }
            }
        }
    }
}
