/*
 * Animates a dropped box: Start scales it over one second to a size chosen by its tag, and Update
 * slides it each frame toward a GameManager target picked by ObjNum, hiding it once CarMove
 * reports the end position. The event methods credit rewards, some by raising and saving a
 * DataCtrl counter, others by raising a GameManager ticket count.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 检测到玩家位置
/// 移动物体
/// </summary>
public class ObjMove : MonoBehaviour
{
    /// <summary>
    /// 1 targets BoxTarget, 2 targets BoxTarget_Two; any other value leaves the box in place.
    /// </summary>
    public int ObjNum;
	void Start()
    {
		// An object has one tag, so at most one of these tweens runs; other tags keep their prefab
		// scale.
		if (transform.tag == "BoxZuanShi")
		{
			transform.DOScale(new Vector3(2f, 2f, 2f), 1f);
		}

		//超级掉落金色变大
		if (transform.tag == "BoxChaoJi")
		{
			transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
		}

		if (transform.tag == "BoxHeiYe")
		{
			transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
		}
		if (transform.tag == "BoxJinBi")
		{
			transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 1f);
		}
		if (transform.tag == "BoxZhuanPan")
		{
			transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1f);
		}
		if (transform.tag == "BoxShiYong")
		{
			transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
		}
    }
    void Update()
    {
        if(ObjNum==1)
        {
            // MoveTowards moves at most 2 units per frame here, so a box 20 units away arrives
            // after 10 frames.
            transform.position = Vector3.MoveTowards(transform.position, GameManager._instance.BoxTarget.transform.position,2f);
        }
        else if (ObjNum == 2)
        {
            transform.position = Vector3.MoveTowards(transform.position, GameManager._instance.BoxTarget_Two.transform.position, 2f);

        }
        if (CarMove._instance.IsArriveEndPos)
        {
            gameObject.SetActive(false);
        }
	}


    public void ShowOne()
    {
    }
    public void ShowTwo()
    {
    }

    public void ChaoJiEvent() {
        DataCtrl.Instance.BoxDropChaoJi++;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.BoxDropChaoJi, DataCtrl.Instance.BoxDropChaoJi);

    }

    public void HeiYeEvent() {
         DataCtrl.Instance.BoxDropHeiYe++;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.BoxDropHeiYe, DataCtrl.Instance.BoxDropHeiYe);

    }

    public void ZhuanPanEvent() {
        GameManager._instance.ZhuanPanTicket++;

    }

    public void ShiYongEvent() {
         DataCtrl.Instance.BoxDropShiYong++;
         DataCtrl.Instance.WriteUserLocalIntData(DataObject.BoxDropShiYong, DataCtrl.Instance.BoxDropShiYong);

    }
    public void JinBiEvent() {
        GameManager._instance.JinBiTicket++;

    }
    public void ZuanShiEvent() {
        GameManager._instance.ZuanShiTicket++;

    }
    public void FiveMultipleEvent() {
        GameManager._instance.FiveMustipleTicket++;

    }
     public void TenMultipleEvent() {
         GameManager._instance.TenMustipleTicket++;

    }
}
