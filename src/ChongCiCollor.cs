/*
 * Reacts to each collision of the object this component sits on, choosing what to do from the
 * other object's tag. "Enemy" only plays a sound. "SpecialHaveHpEnemy" loses HP scaled by the
 * selected character's skill coefficient, and when its HP runs out its reward is paid and it is
 * deactivated. "FuDai" and "BigFuDai" pickups add skill energy, money, score and effects, and are
 * then deactivated. All of this reads and writes shared state through the UIManager, GameManager,
 * CarMove, DataCtrl, BulletManager, AudioCtrl and UtilsCtrl singletons, so they must all exist
 * before the first collision.
 */
using UnityEngine;

public class ChongCiCollor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The tags are tested in separate ifs, but a tag matches only one literal, so at most one
    /// branch runs for a collision.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Enemy")
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.ChongCi);
        }

        if (collision.transform.tag == "SpecialHaveHpEnemy")
        {
            // The skill_se value picks the damage coefficient: 2 or 3 reads SkillValueList[17],
            // and any other value, including 1, reads SkillValueList[4]. For example, BulletAttack
            // 100 with a coefficient of 1.25 takes 125 HP; the int cast drops any fraction, so 100
            // × 1.333 takes 133.
            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
            {
                collision.transform.GetComponent<HaveHpEnemy>().HP = collision.transform.GetComponent<HaveHpEnemy>().HP - (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[4].attackcoefficient);
            }
            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
            {
                collision.transform.GetComponent<HaveHpEnemy>().HP = collision.transform.GetComponent<HaveHpEnemy>().HP - (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[17].attackcoefficient);
            }
            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
            {
                collision.transform.GetComponent<HaveHpEnemy>().HP = collision.transform.GetComponent<HaveHpEnemy>().HP - (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[17].attackcoefficient);
            }
            else
            {
                collision.transform.GetComponent<HaveHpEnemy>().HP = collision.transform.GetComponent<HaveHpEnemy>().HP - (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[4].attackcoefficient);
            }

            // The reward is paid only once HP is zero or below. Deactivating the enemy right after
            // stops further collisions with it, so the reward cannot be paid twice.
            if (collision.transform.GetComponent<HaveHpEnemy>().HP <= 0)
            {
                UIManager._instance.DropCubeNum += collision.transform.GetComponent<HaveHpEnemy>().reward_gold;
                UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
                // GetChild(1) needs the enemy to have at least two children, or it throws.
                collision.transform.GetChild(1).gameObject.SetActive(false);
                // Takes a gold-brick object from BulletManager's pool and moves it to where the
                // enemy stood.
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Goldbrick).transform.position = collision.transform.position;
                collision.gameObject.SetActive(false);


            }
        }

        if (collision.transform.tag == "FuDai")
        {
            // Energy rises only while the bar is not full. The fill is redrawn only if it is still
            // not full after the increment, so the increment that fills it leaves the bar as drawn
            // before.
            if (!GameManager._instance.playerskill.IsFull)
            {
                GameManager._instance.playerskill.AddEnergyNum += 1;
                if (!GameManager._instance.playerskill.IsFull)
                {
                    UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                }
            }

            // The name must match exactly: an object named PiggyBank_A_Money adds 1 to the
            // dropped-money count, and every other FuDai adds 2.
            if (collision.transform.name == "PiggyBank_A_Money")
            {
                UIManager._instance.DropCubeNum += 1;
                UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
            }
            else
            {
                UIManager._instance.DropCubeNum += 2;
                UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
            }
            AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);
            UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
            UIManager._instance.MoneyLVTextAni.SetBool("Move", true);
            // While the player skill's isshifangjineng flag is set, the pickup counts toward
            // UseSkillDropEnemyCount and adds the stage's score_dazhao; otherwise it counts toward
            // DropEnemyCount and adds score_normal. StageList is indexed by LevelNum, which must
            // be a valid index.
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
            AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKGOLD);
            // The pool can return null, and then no effect is shown; otherwise the effect is
            // placed 0.3 units above the pickup.
            GameObject obgold = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3);
            if (obgold != null)
            {
                obgold.transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y + 0.3f, collision.transform.position.z);
            }
            // Deactivating the pickup ends its collisions, so it cannot be collected twice.
            collision.transform.gameObject.SetActive(false);

            UtilsCtrl.Instance.Vibrate(2);
        }
        // Works like the FuDai branch, but always adds 5 money, applies no name check and plays
        // the big-gold sound.
        if (collision.transform.tag == "BigFuDai")
        {
            if (!GameManager._instance.playerskill.IsFull)
            {
                GameManager._instance.playerskill.AddEnergyNum += 1;
                if (!GameManager._instance.playerskill.IsFull)
                {
                    UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                }
            }
            UIManager._instance.DropCubeNum += 5;
            UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
            UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
            UIManager._instance.MoneyLVTextAni.SetBool("Move", true);
            AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);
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
            AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKBIGGOLD);
            GameObject objbgold = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3);
            if (objbgold != null)
            {
                objbgold.transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y + 0.3f, collision.transform.position.z);
            }
            collision.transform.gameObject.SetActive(false);
            UtilsCtrl.Instance.Vibrate(2);
        }
    }
}
