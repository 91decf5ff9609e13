/*
 * Drives one boss projectile: it grows in on spawn, takes its hit points from boss data or from
 * the player's attack, spins at a speed set by the active boss's attack stage, and bounces between
 * the arena's side walls. A boss-side bullet that hits a wall or drop barrier becomes a
 * player-side bullet (tag AttackBossBullet, layer 24) flying toward +z. After that, the
 * isPlayerBossBullet branch handles its wall bounces. Once isHit is set, it is cleared 0.3 s later
 * together with the Animator's isHit bool.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class BossBullet : MonoBehaviour
{
    public TuZiBossBullet bossbulletType;//boss子弹的种类
    public float bossBulletTrack;//boss子弹反弹
    public float PlayerBulletTrack;
    /// <summary>
    /// Seconds since isHit was set; it only advances while isHit is true and is reset to 0 after
    /// 0.3 s.
    /// </summary>
    private float tiems;
    public bool isHit = false;
    public TextMesh TitleHptext;
    public TextMesh TitleHptext_2;//场景中显示boss子弹剩余血量的引用
    public float BossBulletHp = 3;//boss每个子弹的血量
    public bool isPlayerBossBullet;//判断玩家是否击中boss子弹
    public bool isBossEndBullet;//判断是否是子弹雨和超级bossValue子弹
    public Material Green;

    public GameObject Boss;
    void Start()
    {
        // Bullets named BOSS_Bullet_Rpw, tagged BossSuperTuZibulletRig or marked isBossEndBullet
        // keep their scale; every other bullet tweens up to scale 3 over 0.3 s.
        if (transform.name != "BOSS_Bullet_Rpw" &&
            transform.tag != "BossSuperTuZibulletRig" &&
            !isBossEndBullet)

            //boss子弹从无到有
            this.transform.DOScale(new Vector3(3, 3, 3), 0.3f);

        switch (bossbulletType)
        {
            case TuZiBossBullet.Common:
                break;
            case TuZiBossBullet.Super:
                // Super bullets read their hit points from the super boss table row indexed by how
                // many times that boss has been defeated, so the count must stay within the list.
                BossBulletHp = InitData.TuZiSuperBossData.TuZiSuperBossList[DataCtrl.Instance.TuZiSuperdefeatCount].hathp;
                break;
            default:
                break;
        }

        // Runs after the switch, so an end bullet gets ten times the player's bullet attack even
        // if it is also of type Super; e.g. attack 4 gives 40.
        if (isBossEndBullet)//如果是子弹雨或者超级boss的大招
            BossBulletHp = Test._instance.BulletAttack * 10;
    }
    void Update()
    {
        // Hides the bullet once the linked boss's BoxCollider is disabled; with no Boss assigned
        // this check is skipped.
        if (Boss)
            if (!Boss.transform.GetComponent<BoxCollider>().enabled)
                gameObject.SetActive(false);

        // Both text meshes are rewritten every frame so the shown value follows BossBulletHp as it
        // drops.
        if (isBossEndBullet)
        {
            TitleHptext.text = BossBulletHp.ToString();
            TitleHptext_2.text = BossBulletHp.ToString();
        }

        switch (bossbulletType)
        {
            case TuZiBossBullet.Common:
                break;
            case TuZiBossBullet.Super:
                TitleHptext.text = BossBulletHp.ToString();
                TitleHptext_2.text = BossBulletHp.ToString();
                break;
            default:
                break;
        }

        #region 子弹转动
        // Only the boss whose number matches DataCtrl's BossTypeNum sets the spin; stages one to
        // three turn the bullet at 200, 360 and 480 degrees per second about its up axis.
        if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiNum)
        {
            switch (boss._instance.AttackType)
            {
                case BossAttackType.First_stage:
                    transform.Rotate(Vector3.up * 200 * Time.deltaTime);
                    break;
                case BossAttackType.Second_stage:
                    transform.Rotate(Vector3.up * 360 * Time.deltaTime);
                    break;
                case BossAttackType.Third_stage:
                    transform.Rotate(Vector3.up * 480 * Time.deltaTime);
                    break;
                default:
                    break;
            }
        }
        if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiSuperNum)
        {
            switch (SuperBossTuZi._instance.AttackType)
            {
                case BossAttackType.First_stage:
                    transform.Rotate(Vector3.up * 200 * Time.deltaTime);
                    break;
                case BossAttackType.Second_stage:
                    transform.Rotate(Vector3.up * 360 * Time.deltaTime);
                    break;
                case BossAttackType.Third_stage:
                    transform.Rotate(Vector3.up * 480 * Time.deltaTime);
                    break;
                default:
                    break;
            }
        }
        #endregion

        if (isHit)
        {
            tiems += Time.deltaTime;
            if (tiems > 0.3f)
            {
                tiems = 0;
                transform.GetComponent<Animator>().SetBool("isHit", false);
                isHit = false;
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (isPlayerBossBullet)
        {
            if (collision.transform.tag == "LeftBossWall")
            {
                // Picks a new sideways factor between the stored one and zero, rounded to two
                // decimals. It then sends the bullet toward +z at speed 70 and flips the sign for
                // the next wall.
                PlayerBulletTrack = (float)Math.Round(double.Parse(UnityEngine.Random.Range(PlayerBulletTrack, 0).ToString()), 2);
                transform.GetComponent<Rigidbody>().velocity = new Vector3(PlayerBulletTrack, 0, 1) * 70;
                PlayerBulletTrack = -PlayerBulletTrack;
            }
            if (collision.transform.tag == "RightBossWall")
            {
                PlayerBulletTrack = (float)Math.Round(double.Parse(UnityEngine.Random.Range(0, PlayerBulletTrack).ToString()), 2);
                transform.GetComponent<Rigidbody>().velocity = new Vector3(PlayerBulletTrack, 0, 1) * 70;
                PlayerBulletTrack = -PlayerBulletTrack;
            }
        }
        else
        {
            if (collision.transform.tag == "LeftBossWall")
            {
                bossBulletTrack = (float)Math.Round(double.Parse(UnityEngine.Random.Range(bossBulletTrack, 0).ToString()), 2);
                // Multiplying by -70 sends boss bullets toward -z and also inverts x; e.g. a track
                // of -0.4 may roll -0.25, giving velocity (17.5, 0, -70) away from the left wall
                // and a stored track of 0.25.
                transform.GetComponent<Rigidbody>().velocity = new Vector3(bossBulletTrack, 0, 1) * -70;
                bossBulletTrack = -bossBulletTrack;
            }
            if (collision.transform.tag == "RightBossWall")
            {
                bossBulletTrack = (float)Math.Round(double.Parse(UnityEngine.Random.Range(0, bossBulletTrack).ToString()), 2);
                transform.GetComponent<Rigidbody>().velocity = new Vector3(bossBulletTrack, 0, 1) * -70;
                bossBulletTrack = -bossBulletTrack;
            }


        }
        // A returned bullet that meets a boss bullet sends both forward: itself at 150 along +z
        // and the other at (0, 0, 150), since -1 times -150 is positive.
        if (transform.tag == "AttackBossBullet")
        {
            if (collision.gameObject.tag == "BossBullet")
            {
                transform.GetComponent<Rigidbody>().velocity = Vector3.forward * 150;
                collision.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -1) * -150;
            }
        }


        //处于boss子弹，碰到墙的时候
        if (collision.transform.tag == "Wall" || collision.transform.tag == "DropBarrier")
        {
            // The super boss's rig bullets are never converted.
            if (transform.tag != "BossSuperTuZibulletRig")
            {
                // Converts the bullet to the player side. The animation stops, the first two
                // children are hidden (so at least two must exist), the material turns green, and
                // the tag and layer change, so later collisions take the isPlayerBossBullet and
                // AttackBossBullet branches.
                transform.GetComponent<Animator>().enabled = false;
                transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(1).gameObject.SetActive(false);
                transform.GetComponent<Renderer>().material = transform.GetComponent<BossBullet>().Green;
                transform.GetComponent<BossBullet>().isPlayerBossBullet = true;
                transform.tag = "AttackBossBullet";
                transform.gameObject.layer = 24;
                // A random slant in -0.5..0.5 sets the return path; e.g. 0.3 gives velocity (22.5,
                // 0, 75) and a stored PlayerBulletTrack of -0.3. An exact 0 leaves the old track
                // unchanged.
                float range = UnityEngine.Random.Range(-0.5f, 0.5f);
                transform.GetComponent<Rigidbody>().velocity = new Vector3(range, 0, 1) * 75;
                if (-0.5f < range && range < 0)
                {
                    transform.GetComponent<BossBullet>().PlayerBulletTrack = -range;
                }
                if (range > 0 && range < 0.5f)
                {
                    transform.GetComponent<BossBullet>().PlayerBulletTrack = -range;
                }
            }
        }
    }
}
