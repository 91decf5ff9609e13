/*
 * Fills an attribute panel for one ammo level: four bars with numbers (hp, power, speed, range)
 * plus an overall rating, all read from that level's row in DataCtrl.Instance.AmmoLists. Start
 * writes the localized labels once. ShowAmmoAttr is called with a 1-based level whenever another
 * ammo is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmoAttr : MonoBehaviour {
	
	/// <summary>
	/// The three arrays are indexed in parallel, 0 to 3 for hp, power, speed and range, so each
	/// needs at least four elements.
	/// </summary>
	public Text[] attrDescs;
	public Image[] attrBars;
	public Text[] attrValues;
	//战力
	public Text attrText;
	public Text attrValue;

	// Use this for initialization
	void Start () {
		attrText.text = DataCtrl.Instance.LocalizationData.ammoFight;
		attrDescs[0].text = DataCtrl.Instance.LocalizationData.ammoHp;
		attrDescs[1].text = DataCtrl.Instance.LocalizationData.ammoPower;
		attrDescs[2].text = DataCtrl.Instance.LocalizationData.ammoSpeed;
		attrDescs[3].text = DataCtrl.Instance.LocalizationData.ammoDistance;
	}
	
	/// <summary>
	/// level is 1-based, so level 1 reads AmmoLists[0]. Each bar is scaled against a fixed maximum:
	/// hp 600, ATK 120, speed 20, distance 150.
	/// </summary>
	public void ShowAmmoAttr(int level)
	{
		//弹幕得分比值也需考虑（除以速度）
		int speed = Mathf.FloorToInt(1 / DataCtrl.Instance.AmmoLists[level - 1].Bullet_generation);
		// speed is the reciprocal of Bullet_generation, floored: 0.25 gives 4, and any value above
		// 1 gives 0, which also makes the rating 0. distance is throw force times fade time,
		// floored: 10 × 2.5 gives 25. With hp 300 and ATK 60, the rating is 300 × 60 × 4 × 25 /
		// 1000 = 1800.
		int distance = Mathf.FloorToInt(DataCtrl.Instance.AmmoLists[level - 1].bullet_throwforce*DataCtrl.Instance.AmmoLists[level - 1].Bullet_fadetime);
		//战力
		attrValue.text = (DataCtrl.Instance.AmmoLists[level - 1].character_hp * DataCtrl.Instance.AmmoLists[level - 1].ATK * speed * distance / 1000) + "";
		//生命值
		attrBars[0].fillAmount = DataCtrl.Instance.AmmoLists[level - 1].character_hp / 600.0f;
		attrValues[0].text =  DataCtrl.Instance.AmmoLists[level - 1].character_hp + "";
		//魔弹威力
		attrBars[1].fillAmount = DataCtrl.Instance.AmmoLists[level - 1].ATK / 120.0f;
		attrValues[1].text = DataCtrl.Instance.AmmoLists[level - 1].ATK + "";
		//射速
		attrBars[2].fillAmount = speed / 20.0f;
		attrValues[2].text = speed + "";
		//射程
		attrBars[3].fillAmount = distance / 150.0f;
		attrValues[3].text = distance + "";
	}

	
	// Update is called once per frame
	void Update () {
		
	}
}
