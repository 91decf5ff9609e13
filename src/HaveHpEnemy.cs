/*
 * Enemy with hit points that picks a material by HP band, shows its HP on a text mesh each frame,
 * and loses HP one second after ReduceHp is started as a coroutine. Start reads the level colour
 * of the first reward entry and hands the matching RewardManager material array to QuJianColor.
 * When HP reaches zero, the enemy credits reward_gold to UIManager, moves a gold brick from
 * BulletManager to its own spot and deactivates itself.
 */
using UnityEngine;

public class HaveHpEnemy : MonoBehaviour
{
	public float HP;

	public float reward_gold = 1f;

	public float colorOneMin = 1f;

	public float colorOneMax = 100f;

	public float colorTwoMin = 1f;

	public float colorTwoMax = 100f;

	public float colorThreeMin = 1f;

	public float colorThreeMax = 100f;

	public float colorFourMin = 1f;

	public float colorFourMax = 100f;

	public TextMesh TitleHptext_2;

	private float tiems;

	[Header("所有要替换的材质")]
	public Material[] AllMterials;

	public bool isUseRig;

	private void Start()
	{
		// Level colour values other than 1 to 6 leave the material unchanged.
		switch (InitData.RewardData.RewardList[0].levelcolor)
		{
		case 1:
			QuJianColor(RewardManager._instance.levelcolor1);
			break;
		case 2:
			QuJianColor(RewardManager._instance.levelcolor2);
			break;
		case 3:
			QuJianColor(RewardManager._instance.levelcolor3);
			break;
		case 4:
			QuJianColor(RewardManager._instance.levelcolor4);
			break;
		case 5:
			QuJianColor(RewardManager._instance.levelcolor5);
			break;
		case 6:
			QuJianColor(RewardManager._instance.levelcolor6);
			break;
		}
	}

	/// <summary>
	/// Bands are tested in order. The first needs colorOneMin &lt; HP &lt; colorOneMax, and the
	/// later ones check only an upper bound. With the defaults, HP 50 takes levelcolors[3], HP 0.5
	/// takes levelcolors[2], and HP 100 or more keeps the current material.
	/// </summary>
	public void QuJianColor(Material[] levelcolors)
	{
		if (base.transform.GetComponent<HaveHpEnemy>().colorOneMin < base.transform.GetComponent<HaveHpEnemy>().HP && base.transform.GetComponent<HaveHpEnemy>().HP < base.transform.GetComponent<HaveHpEnemy>().colorOneMax)
		{
			base.transform.GetComponent<Renderer>().material = levelcolors[3];
		}
		else if (base.transform.GetComponent<HaveHpEnemy>().HP < base.transform.GetComponent<HaveHpEnemy>().colorTwoMax)
		{
			base.transform.GetComponent<Renderer>().material = levelcolors[2];
		}
		else if (base.transform.GetComponent<HaveHpEnemy>().HP < base.transform.GetComponent<HaveHpEnemy>().colorThreeMax)
		{
			base.transform.GetComponent<Renderer>().material = levelcolors[1];
		}
		else if (base.transform.GetComponent<HaveHpEnemy>().HP < base.transform.GetComponent<HaveHpEnemy>().colorFourMax)
		{
			base.transform.GetComponent<Renderer>().material = levelcolors[0];
		}
	}

	private void Update()
	{
		TitleHptext_2.text = HP.ToString();
	}

	public System.Collections.IEnumerator ReduceHp()
	{
		yield return new WaitForSeconds(1f);
		// Damage is bullet attack times the coefficient of skill entry 5, truncated to an integer:
		// attack 3 with coefficient 0.5 gives 1.
		base.transform.GetComponent<HaveHpEnemy>().HP -= (int)((float)Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[5].attackcoefficient);
		if (base.transform.GetComponent<HaveHpEnemy>().HP <= 0f)
		{
			UIManager._instance.DropCubeNum += base.transform.GetComponent<HaveHpEnemy>().reward_gold;
			UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
			base.transform.GetChild(1).gameObject.SetActive(false);
			BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Goldbrick).transform.position = base.transform.position;
			base.transform.gameObject.SetActive(false);
		}
	}
}
