/*
 * Configures and animates an obstacle. At run time it pulses an Animator hit flag for one second,
 * slides the object back and forth on local x or z or spins it about world up when flagged as
 * rigid, and hands its Rigidbody to physics once the player passes it. Two Odin inspector buttons
 * edit the object: Accomplish turns an Enemy-tagged obstacle into a frozen Wall or an HP-carrying
 * CubeBarrier with a child effect, and Reset undoes that change.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using Random = UnityEngine.Random;

public class SpecialPrefabLib : MonoBehaviour
{
    [Header("是否特殊")]
    public bool isSpecial;
 
    public NewPrefabType types;
    [Header("向左移多少")]
    public float Left_UP_Dic;
    [Header("向右移多少")]
    public float Right_DownDic;
    [Header("移动速度")]
    public float MoveSpeed;
    [Header("旋转速度")]
    public float RotateSpeed;
    /// <summary>
    /// Centre of the movement band; at its default 0 the band spans local -Left_UP_Dic to
    /// +Right_DownDic.
    /// </summary>
    private float StartDic;
    /// <summary>
    /// Direction multiplier, +1 or -1, flipped when the object leaves the band.
    /// </summary>
    private int Num = 1;

    public GameObject Mod;
    public bool isPlayerAudio;
    public bool isUseRig = false;
    public SmallLibType ModeType;

    public Material DefaulMateril;

    public Material RigibodyMaterial;
    public Material RigibodyHavehpMaterial;
    public Material HaveHPMaterial;


    public GameObject HaveHpEffect;
    /// <summary>
    /// Set by Accomplish once it changes the object; Reset does nothing while it is false.
    /// </summary>
    private bool ischange = false;
    public bool isHit;
    public float xOffset;
    public float yOffset;

    [Header("是否刚体")]
    public bool isRigidbodys;
    [Header("是否带血量")]
    public bool isHaveHp;
    [Header("带血量障碍物的血量")]
    public float HP = 10;
    private float tiems = 0;
    public GameObject deadEff;
    void Awake()
    {

    }
    void Start()
    {

       if(transform.GetComponent<Rigidbody>())
       {
            transform.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;
        }
      


    }

    // Update is called once per frame
    void Update()
    {
       
        // Runs only for an object named exactly HaveHpBarrier; one second after isHit is set the
        // Animator flag is cleared and the timer restarts from 0.
        if(transform.name == "HaveHpBarrier"&& isHit)
        {
            tiems += Time.deltaTime;
            if(tiems >1f)
            {
                tiems = 0;
                transform.GetComponent<Animator>().SetBool("isHit", false);
                isHit = false;
            }
        }
       

        if (isRigidbodys)
        {
            //左右平移
            if (types == NewPrefabType.MoveLeft_Right)
            {
                // With Num 1 this moves toward -x; dropping below the band's left edge sets Num to
                // -1 and motion reverses, passing the right edge sets it back to 1.
                transform.Translate(Vector3.left * Num * MoveSpeed * Time.deltaTime);
                if (transform.localPosition.x < StartDic - Left_UP_Dic)
                {
                    Num = -1;
                }
                if (transform.localPosition.x > StartDic + Right_DownDic)
                {
                    Num = 1;
                }
            }
            //上下平移
            else if (types == NewPrefabType.MoveUp_Down)
            {
                // Same scheme on z with the signs swapped: Num 1 moves toward +z, so falling below
                // the band sets 1 and passing above sets -1.
                transform.Translate(Vector3.forward * Num * MoveSpeed * Time.deltaTime);
                if (transform.localPosition.z < StartDic - Left_UP_Dic)
                {
                    Num = 1;
                }
                if (transform.localPosition.z > StartDic + Right_DownDic)
                {
                    Num = -1;
                }
            }
            //旋转
            else if (types == NewPrefabType.Rotate)
            {
                transform.Rotate(Vector3.up * RotateSpeed * Time.deltaTime, Space.World);
            }
        }
        if (transform.tag == "Enemy" || transform.tag == "CubeBarrier" || transform.tag == "DropBarrier")
        {
            // Once the player's world z passes this obstacle the Rigidbody stops being kinematic;
            // clearing isUseRig makes the release happen only once.
            if (isUseRig && transform.position.z < GameManager._instance.PLayerModle.transform.position.z)
            {
                transform.GetComponent<Rigidbody>().isKinematic = false;
                isUseRig = false;
            }

        }

    }
    void OnCollisionEnter(Collision collision)
    {
        if (transform.tag == "Enemy")
        {

            if (collision.transform.tag == "Road")
            {
                AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHGROUND);
            }

                isPlayerAudio = false;

           
        }
    }
    [Button("给障碍物一键赋值")]
    public void Accomplish()
    {
        // Only Enemy-tagged objects are converted, and each converting branch changes the tag, so
        // a converted object ignores further presses until Reset restores Enemy.
        if (transform.tag == "Enemy")
        {
            //刚体
            if (isRigidbodys)
            {

                if (isHaveHp)
                {
                    transform.GetComponent<MeshRenderer>().enabled = true;

                    transform.tag = "CubeBarrier";
                    transform.GetComponent<Renderer>().material = RigibodyHavehpMaterial;
                    transform.gameObject.AddComponent<CubeBarrier>();
                    transform.GetComponent<CubeBarrier>().HP = transform.GetComponent<SpecialPrefabLib>().HP;
                    GameObject go = Instantiate(HaveHpEffect);
                    deadEff = go;
                    go.transform.SetParent(transform);
                    go.transform.position = transform.position;
                    go.transform.localScale = Vector3.one;
                    ischange = true;
                    // The mesh renderer is switched on at the start of the branch and off here, so
                    // after conversion the mesh is hidden.
                    transform.GetComponent<MeshRenderer>().enabled = false;
                }

                else
                {
                    transform.GetComponent<MeshRenderer>().enabled = true;

                    transform.tag = "Wall";
                    transform.GetComponent<Renderer>().material = RigibodyMaterial;
                    ischange = true;
                    transform.GetComponent<MeshRenderer>().enabled = false;

                }
                transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                ischange = true;
            }
            else
            {
                if (isHaveHp)
                {
                    transform.GetComponent<MeshRenderer>().enabled = true;

                    transform.gameObject.AddComponent<CubeBarrier>();
                    transform.GetComponent<CubeBarrier>().HP = transform.GetComponent<SpecialPrefabLib>().HP;
                    // Only this non-rigid branch also hands the material to CubeBarrier as
                    // HPBarrier_Color; a non-rigid obstacle without HP is left unchanged.
                    transform.GetComponent<CubeBarrier>().HPBarrier_Color = RigibodyHavehpMaterial;
                    GameObject go = Instantiate(HaveHpEffect);
                    deadEff = go;
                    go.transform.SetParent(transform);
                    go.transform.position = transform.position;
                    go.transform.localScale = Vector3.one;
                    transform.tag = "CubeBarrier";
                    transform.GetComponent<Renderer>().material = RigibodyHavehpMaterial;
                    ischange = true;
                    transform.GetComponent<MeshRenderer>().enabled = false;

                }

            }
        }
    }
    [Button("一键重置")]
    public void Reset()
    {
        // Unity also calls a method named Reset when the component is first added in the editor;
        // ischange is false then, so nothing runs.
        if (ischange)
        {
            transform.tag = "Enemy";
            if (transform.GetComponent<CubeBarrier>())
            {
                // DestroyImmediate removes the child effect and the added CubeBarrier straight
                // away; Destroy cannot be used in edit mode.
                DestroyImmediate(deadEff);
                DestroyImmediate(this.gameObject.GetComponent<CubeBarrier>());

            }
            // Both flags are cleared, so they must be ticked again before the next Accomplish
            // press changes anything.
            isRigidbodys = false;
            isHaveHp = false;
            // The complement of FreezeAll has none of the freeze bits set, so every axis is
            // released.
            transform.GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezeAll;
            transform.GetComponent<Renderer>().material = DefaulMateril;
            transform.GetComponent<MeshRenderer>().enabled = false;
            
        }
    }
}
