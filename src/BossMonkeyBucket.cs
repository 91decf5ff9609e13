/*
 * Moves a released bucket obstacle toward and past the player, spinning its model and showing the
 * HP of the attached MoneyLib, until it is 50 units behind the player on z.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class BossMonkeyBucket : MonoBehaviour
{
    public Transform mode;
    public int moveSpeed;
    public float rotateAngle;
    public TextMesh hpText;
    int UpdateFrameInterval = 6;

    Transform player;
    MoneyLib libHpController;
    private void Awake()
    {
        libHpController = GetComponent<MoneyLib>();
        // HP comes from this fight's MonkeyBossData row.
        libHpController.MoneyHp = DataCtrl.Instance.MonkeyBossData[DataCtrl.Instance.MonkeyBossdefeatCount].bucketHP;

        hpText.gameObject.SetActive(true);
        hpText.text = libHpController.MoneyHp.ToString();
    }

    /// <summary>
    /// Uses integer division: a moveSpeed of 25 gives 2 and -360 degrees per second, and any speed
    /// under 10 gives no spin.
    /// </summary>
    void Start()
    {
        float _minSpeed = moveSpeed / 10;
        rotateAngle = -180 * _minSpeed;
    }

    bool Move = false;

    [Button]
    public void TestMove()
    { 
        FindPlayer();
        Move = true;
    }
    void FindPlayer()
    {
        if (player == null)
        {
            if (GameObject.Find("PLayerNow(Clone)") != null)
            {
                player = GameObject.Find("PLayerNow(Clone)").transform;
            }
        }
    }

    void ReBack()
    {
        hpText.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Translate works in local space, so back follows the bucket's own rotation; the HP text
    /// refreshes every sixth frame.
    /// </summary>
    void Update()
    {
        if (Move)
        {
            if (transform.position.z > player.transform.position.z - 50)
            {
                transform.Translate(Vector3.back * Time.deltaTime * moveSpeed);
                mode.Rotate(Vector3.up, Time.deltaTime * rotateAngle);

                if (Time.frameCount % UpdateFrameInterval == 0)
                {
                    hpText.text = libHpController.MoneyHp.ToString();
                }
            }
            else
            {
                ReBack();
            }
        }

    }
}
