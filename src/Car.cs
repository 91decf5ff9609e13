/*
 * Moves the player root forward at Test's PLayerMoveSpeed while play is allowed. Once the car is
 * 25 units ahead of the camera in z, the camera is moved by the same amount each frame so their
 * gap holds. In super levels it also turns the distance travelled into the live score. It runs the
 * one-off camera intro tween and the directional light tweens between game and idle angles.
 */
using DG.Tweening;
using UnityEngine;

public class Car : MonoBehaviour
{
    /// <summary>
    /// Reassigned by every Car that wakes, so the most recent one is kept.
    /// </summary>
    public static Car _instance;

    //原始角度
    private readonly Vector3 originAngle = new Vector3(20f, 0f, 0f);
 
    public Transform cameraTransform; //主相机,

    public Light Spot; // 聚光灯
    public Light HumanPoint; // 点光灯
    public Light LandscapePoint; // 点光灯


    //摄像相机的光线方向
    private Light DirLight;
    //特殊关卡使用,让第一此出现方块的时候页面闪一下
    
    public bool isflashBeforeOne;
    public bool isStartGame;
    public bool isResetCameraPos;
    
    private bool isStartCameraAnimation;//是否初次执行移动动画，豆子玩法中初次移动动画需要特殊处理


    private const float cameraDistanceWithPlayer = 25; //相机被玩家推动值

    private Vector3 LightGameRotateValue = new Vector3(31.7f,32.67f,-30.9f); //光线游戏中的旋转值
    private Vector3 LightIdleRotateValue = new Vector3(35.532f, 27.52f, -16.512f); //光线待机时的旋转值
    private void Awake()
    {
        _instance = this;
        cameraTransform = Camera.main.transform;
        DOTween.Init();

        // The scene needs an object named "Directional Light" with a Light component; otherwise
        // this line throws.
        DirLight = GameObject.Find("Directional Light").GetComponent<Light>();

        
    }


    private void Start()
    {
       if(TestScene._instance.testtype == Testtype.noramltype && UIManager._instance.leveltype == LevelType.Endless)
       {
            Spot.gameObject.SetActive(true);
            HumanPoint.gameObject.SetActive(true);
            LandscapePoint.gameObject.SetActive(false);
       }
    }


    // Update is called once per frame
    void Update()
    {
        

        if (TestScene._instance.testtype == Testtype.test)//测试关卡
        {
            // In the test scene, movement is gated by the CarMove on the first child rather than
            // by UIManager's flags.
            if (transform.GetChild(0).GetComponent<CarMove>().state == CarMove.CarState_Normal)
            {
                transform.Translate(Vector3.forward * Test._instance.PLayerMoveSpeed * Time.deltaTime);

                if (isResetCameraPos)
                {
                    // The camera moves by the car's own forward step, so the distance between them
                    // stays fixed.
                    Vector3 posnum = new Vector3(transform.forward.x, transform.forward.y, transform.forward.z) * Test._instance.PLayerMoveSpeed;

                    cameraTransform.position += posnum * Time.deltaTime;
                }

            }
        }
        else
        {
            if (UIManager._instance.leveltype == LevelType.SuperLevel) //处理移动的数值
            {
                // Example: z 40.7 gives MoveDicZ 40. With Score 100 and a ScoreUp num of 2 the
                // score is (100 + 40) * 2 = 280; without ScoreUp it is 140.
                UIManager._instance.MoveDicZ = (int)transform.position.z;
                SkillType type = UIManager._instance.IsSpecialModle().type;
                if (type == SkillType.ScoreUp)
                {
                    SuperUIMsg._instance.CurrentScore = (SuperUIMsg._instance.Score + UIManager._instance.MoveDicZ) * UIManager._instance.IsSpecialModle().num;
                }
                else
                {
                    SuperUIMsg._instance.CurrentScore = SuperUIMsg._instance.Score + UIManager._instance.MoveDicZ;
                }
            }

            if (TestScene._instance.testtype == Testtype.noramltype && !UIManager._instance.isSuccess && !UIManager._instance.isGameOver && UIManager._instance.CanPLay)
            {
                
                transform.Translate(Vector3.forward * Test._instance.PLayerMoveSpeed * Time.deltaTime);
                if (isResetCameraPos)//每次开始正常移动的时候都会执行该逻辑，但只在豆子前进运动中执行。故判断isResetCameraPos来确定该运动为豆子前进，从而将camera也进行移动
                {
                    Vector3 posnum = new Vector3(transform.forward.x, transform.forward.y, transform.forward.z) * Test._instance.PLayerMoveSpeed;

                    cameraTransform.position += posnum * Time.deltaTime;
                }
            }
        }


        // Fires once: isStartGame is set together with the flag, so the camera starts following
        // the first time the gap reaches 25 and the check never passes again.
        if (!isResetCameraPos&&transform.position.z-cameraTransform.position.z>= cameraDistanceWithPlayer && !isStartGame)
        {
            isResetCameraPos = true;
            isStartGame = true;
        }
    }

    /// <summary>
    /// 相机开局动画
    /// </summary>
    public void CameraStartAnimation()
    {
        // Repeated calls are ignored, so the intro plays once per Car.
        if (isStartCameraAnimation)
        {
            return;
        }

        isStartCameraAnimation = true;

        cameraTransform.DORotate(originAngle, 2f);
        // The game is marked started only when the 2-second move finishes.
        cameraTransform.DOMoveY(21.2f, 2f).OnComplete(() => { GameManager._instance.isStartGames = true; });
    }

    public void LightStartAnimation()
    {
        DirLight.transform.DORotate(LightGameRotateValue,2);
    }
    public void LightIdleAnimation()
    {
        DirLight.transform.DORotate(LightIdleRotateValue,2);
    }
}
