/*
 * Drives the player and boss HP UI and a timed player shield, with a static instance set in Awake.
 * Update runs the shield timer while CarMove reports a boss and isPLayerBeHit is false, then eases
 * the player bars toward totalHP and writes it as text. BossDieUI hides the boss UI and sets the
 * car invincible.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpManager : MonoBehaviour
{
	public static HpManager _instance;

	[Header(" boss血条")]
	public GameObject BossHpImage;

	[Header(" PLayer血条")]
	public GameObject PLayerHpImage;

	[Header("定义VS")]
	public GameObject VStip;

	[Header("定义金币框")]
	public GameObject MoneyIcon;

	[Header("宝箱掉落物体")]
	public GameObject BoxObj;

	[Header("Boss释放技能进度")]
	public Image BossSkillProgress;

	public Image BossHead;

	public float totalHP;

	public float BloodsStage;

	public Image hpBg;

	public Image hpCurrent;

	public Image hpGradient;

	public Image Head;

	[Header("玩家血条文本")]
	public Text PLayerHp;

	[Header("Boss血条文本")]
	public Text BossHP;

	[Header("人物护盾")]
	public GameObject PLayerHuDun;

	public bool isPLayerBeHit = true;

	public float BossHittimes;

	public Text BossRunAwayCountDownText;

	public Text BossRunAwayTipText;

	public Text BossRunAwayCountDownAnimationText;

	private void Awake()
	{
		_instance = this;
	}

	private void Start()
	{
	}

	public void ShowBossHpText(float NowHp)
	{
		BossHP.text = NowHp.ToString();
	}

	private void Update()
	{
		// Once something clears isPLayerBeHit, the shield stays shown for about two seconds of
		// accumulated frame time, after which the flag and timer reset.
		if (CarMove._instance.isBossBired && !isPLayerBeHit)
		{
			PLayerHuDun.SetActive(value: true);
			PLayerHuDun.transform.GetComponent<Animator>().enabled = true;
			BossHittimes += Time.deltaTime;
			if (BossHittimes >= 2f)
			{
				PLayerHuDun.SetActive(value: false);
				PLayerHuDun.transform.GetComponent<Animator>().enabled = false;
				isPLayerBeHit = true;
				BossHittimes = 0f;
			}
		}
		UpdateUI();
		PLayerHp.text = totalHP.ToString();
	}

	public void UpdateUI()
	{
		// At zero HP or less the player bar is hidden, and the eases below still run in the same
		// frame.
		if (totalHP <= 0f)
		{
			if ((bool)hpCurrent)
			{
				float fillAmount = hpCurrent.fillAmount;
				hpCurrent.fillAmount = Mathf.Lerp(fillAmount, 0f, Time.deltaTime * 10f);
			}
			if ((bool)hpGradient)
			{
				float fillAmount2 = hpGradient.fillAmount;
				hpGradient.fillAmount = Mathf.Lerp(fillAmount2, 0f, Time.deltaTime * 5f);
			}
			_instance.PLayerHpImage.gameObject.SetActive(value: false);
		}
		// The fill target is totalHP over BloodsStage. hpCurrent eases at rate 10 and hpGradient
		// at 5, so the gradient trails: at 60 fps the current bar closes about a sixth of the gap
		// per frame, the gradient about a twelfth.
		float b = totalHP / BloodsStage;
		if ((bool)hpCurrent)
		{
			float fillAmount3 = hpCurrent.fillAmount;
			hpCurrent.fillAmount = Mathf.Lerp(fillAmount3, b, Time.deltaTime * 10f);
		}
		if ((bool)hpGradient)
		{
			float fillAmount4 = hpGradient.fillAmount;
			hpGradient.fillAmount = Mathf.Lerp(fillAmount4, b, Time.deltaTime * 5f);
		}
	}

	public void BossDieUI()
	{
		_instance.BossHpImage.gameObject.SetActive(value: false);
		CarMove._instance.state = CarState.Invincible;
		UIManager._instance.BossShield.SetActive(value: false);
		UIManager._instance.PlaneBossShield.SetActive(value: false);
		_instance.VStip.gameObject.SetActive(value: false);
	}
}
