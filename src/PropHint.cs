/*
 * Handles a prop hint object. DestroyPropHint hides it, and OnSkill fires the player's current
 * skill through the shared GameManager instance. For each listed skill type, OnSkill first calls
 * that skill's cooldown method on playerskill. Then, for every type except flashBeforeOne, it
 * starts the matching coroutine on that same component.
 */
using UnityEngine;

public class PropHint : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Deactivates rather than destroys, so the same hint object can be shown again with
    /// SetActive(true).
    /// </summary>
    public void DestroyPropHint()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 技能使用
    /// </summary>
    public void OnSkill()
    {
        // The passive effect is hidden for every skill type, including ones with no case below.
        UIManager._instance.SkillPassiveEff.SetActive(false);
        switch (GameManager._instance.playerskill.CurrentSkill)
        {
            case SkillType.Sprint:
                // Coroutines are started on playerskill, not on this hint, so hiding the hint with
                // DestroyPropHint does not stop them.
                GameManager._instance.playerskill.SprintCD();
                //移动速度方法
                GameManager._instance.playerskill.StartCoroutine(GameManager._instance.playerskill.RecoverMoveSpeed());
                // Sprint is the only case that starts two coroutines.
                GameManager._instance.playerskill.StartCoroutine(GameManager._instance.playerskill.huifuzidan());
                break;
            case SkillType.BulletLargen:
                //===子弹加成方法
                GameManager._instance.playerskill.BulletCD();
                GameManager._instance.playerskill.StartCoroutine(GameManager._instance.playerskill.BulletChange());
                break;
            case SkillType.ScatBullet:
                GameManager._instance.playerskill.ThreeBulletCD();
                GameManager._instance.playerskill.StartCoroutine(GameManager._instance.playerskill.ThreeBulletToCommonBullt());
                break;
            case SkillType.RapidFire:
                //===快速射击技能 
                GameManager._instance.playerskill.ReturnRapidFireCD();
                GameManager._instance.playerskill.StartCoroutine(GameManager._instance.playerskill.ReturnRapidFire());
                break;
            case SkillType.ScatteringFire:
                GameManager._instance.playerskill.ScatteringFireCD();
                GameManager._instance.playerskill.StartCoroutine(GameManager._instance.playerskill.ScatteringFire());
                break;
            case SkillType.Psyesis:
                //===带追踪的子弹===
                GameManager._instance.playerskill.PsyesisCD();
                GameManager._instance.playerskill.StartCoroutine(GameManager._instance.playerskill.PsyesisNomorl());
                break;
            case SkillType.Annihilate:
                GameManager._instance.playerskill.AnnihilateCD();
                GameManager._instance.playerskill.StartCoroutine(GameManager._instance.playerskill.Annihilate());
                break;
            case SkillType.flashBeforeOne:
                // 一次性闪现
                GameManager._instance.playerskill.FlashBeforeOneCD();
                // No coroutine here; this case only calls the cooldown method.
                break;
            case SkillType.SiBaDa:
                GameManager._instance.playerskill.SiBaDaCD();
                GameManager._instance.playerskill.StartCoroutine(GameManager._instance.playerskill.SiBaDaBulletChange());
                break;
        }
    }
}
