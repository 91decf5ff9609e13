/*
 * Moves a boss projectile in two phases. Shoot picks a side, stores a fixed sideways opening
 * heading and a later heading aimed at a point level with the player, and then sets isMove. While
 * its x stays within ±10, Update moves it along the opening heading at MoveSpeed. Once x leaves
 * that band it switches to the aimed heading at double speed. It deactivates itself once it is 50
 * units behind the player on z, or when no player object exists.
 */
using UnityEngine;

public class BossMonkeyBullet : MonoBehaviour
{
    public Transform mode;
    Transform player;
    public Transform boss;

    /// <summary>
    /// Also sets the opening sideways step in Shoot: 30 / 60 gives 0.5 units of x for every unit of
    /// z.
    /// </summary>
    float MoveSpeed = 60f;
    bool isMove;
    Vector3 moveDir;
    Vector3 startMoveDir;

    public enum ShootDir { 
    Left,Right,None
    }

    ShootDir dir;

    /// <summary>
    /// Latches true the first frame x is beyond ±10, so the opening heading is used only until
    /// then.
    /// </summary>
    bool isChangeDir;
    // Start is called before the first frame update
    void Start()
    {
        FindPlayer();
    }

    private void FindPlayer()
    {
        if (player == null)
        {
            if (GameObject.Find("PLayerNow(Clone)") != null)
            {
                player = GameObject.Find("PLayerNow(Clone)").transform;
            }
        }
    }


    /// <summary>
    /// shootdir enum right or left
    /// </summary>
    /// <param name="shootdir"></param>
    /// <param name="distance">boss and target distance</param>
    /// <param name="monkeyPosX">bulliton prefab boss localPosition x </param>
    public void Shoot(ShootDir shootdir,float distance,float monkeyPosX) {
        FindPlayer();
        Vector3 targetPos=Vector3.zero;

        float radiusPosx = 24f;


        dir = shootdir;
        if (shootdir == ShootDir.Left)
        {
            if (monkeyPosX >= 3.5f)
            {
                radiusPosx = radiusPosx + Mathf.Abs(monkeyPosX - 3.5f);
            }
            else {
                radiusPosx = radiusPosx - Mathf.Abs(monkeyPosX - 3.5f);
            }

            float currentRadius = radiusPosx * (120f / distance);
            float forCtrolMoveStageX = 30f / MoveSpeed;

            // The direction is not normalized. Translate moves in local space, so the bullet
            // drifts 0.5 x per unit of -z.
            startMoveDir = new Vector3(-forCtrolMoveStageX,0f,-1f);

            targetPos = new Vector3(-currentRadius, player.transform.position.y, player.transform.position.z);
            // Points from the target toward the bullet. y is dropped and z is negated below, so
            // the second phase keeps travelling toward negative z.
            Vector3 endDir = Vector3.Normalize(this.transform.position - targetPos);
            moveDir = new Vector3(endDir.x,0f,-endDir.z);
            
        }
        if (shootdir == ShootDir.Right)
        {
            if (monkeyPosX <= -3.5f)
            {
                radiusPosx = radiusPosx + Mathf.Abs(monkeyPosX+ 3.5f);
            }
            else
            {
                radiusPosx = radiusPosx - Mathf.Abs(monkeyPosX+ 3.5f);
            }
            float currentRadius = radiusPosx * (120f / distance);
            float forCtrolMoveStageX = 30f / MoveSpeed;
            startMoveDir = new Vector3(forCtrolMoveStageX, 0, -1f);
            targetPos = new Vector3(currentRadius, player.transform.position.y, player.transform.position.z);
            Vector3 endDir = Vector3.Normalize(this.transform.position - targetPos);
            moveDir = new Vector3(endDir.x, 0f, -endDir.z);
        }

        isMove = true;
    }


    void ReBack() {
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (isMove)
        {
            // The bullet keeps flying only while a player exists and the bullet is less than 50
            // units behind it on z.
            if (player != null && transform.position.z > player.transform.position.z - 50)
            {
                if (isChangeDir == false)
                {
                    if (this.transform.position.x > 10 || this.transform.position.x < -10)
                    {
                        isChangeDir = true;
                    }
                    transform.Translate(startMoveDir * MoveSpeed * Time.deltaTime);     
                }
                else
                {
                    transform.Translate(moveDir * MoveSpeed * 2f * Time.deltaTime);
                }
                // Spins the visual child at 1440 degrees per second, which is four turns.
                mode.Rotate(Vector3.up, 1440 * Time.deltaTime);
            }
            else
            {
                ReBack();
            }
        }
        else {
            // A bullet that was never fired hides itself when no player exists.
            if (player == null) {
                ReBack();
            }
        }
    }
}
