/*
 * Controls one merged item in a board slot: its ammo icon, its income label and a coin animation.
 * ShowItemImage binds the item to a slot index, picks the sprite from the slot's stored level and
 * restores full opacity. Pointer down inside the item dims it and starts a drag in MergeBase;
 * pointer up or end of drag releases it. ResumeItem either restores the icon's opacity or frees
 * the slot, resets its timer and hides the object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MergeItem : MonoBehaviour , IPointerDownHandler , IPointerUpHandler, IEndDragHandler {

    [SerializeField]
    public Image itemImage;
    [SerializeField]
    public Image coinsImage;
    [SerializeField]
    public Text coins;

    private int index;
    

    // Use this for initialization
    void Start () {
		
	}
	
    /// <summary>
    /// Alpha 0 hides both the coin icon and the coin text until the animation shows them again.
    /// </summary>
    private void ResetCoinsColor()
    {
        Color color = Color.white;
        color.a = 0f;
        coinsImage.color = color;
        coins.GetComponent<Text>().color = color;
    }

    public void ShowItemImage(int idx)
    {
        index = idx;
        // The stored value is a 1-based level: level n reads AmmoLists[n-1], whose secondId is
        // also 1-based into ammoSprites.
        itemImage.sprite = UIRewads.Instance.ammoSprites[DataCtrl.Instance.AmmoLists[DataCtrl.Instance.MergePosObjLists[idx] - 1].secondId - 1];
        ResumeItem(0);

        // The label uses the same formula MergeIdle pays per cycle: uiIncome times the income buff
        // over 100.
        coins.text = "+" + MergeUtils.Instance.ConvertBigIntToString(DataCtrl.Instance.MergeBaseLists[DataCtrl.Instance.MergePosObjLists[index] - 1].uiIncome * (DataCtrl.Instance.GetBuffIncome()) / 100);
    }

    public void AddCoins()
    {
        // The pickup sound plays only outside the GAMING state.
        if(DataCtrl.Instance.GameState != GameStatus.GAMING)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);
        }
        
        coins.text = "+" + MergeUtils.Instance.ConvertBigIntToString(DataCtrl.Instance.MergeBaseLists[DataCtrl.Instance.MergePosObjLists[index] - 1].uiIncome * DataCtrl.Instance.GetBuffIncome() / 100);

        // The pool disables the Animator when it hands this object out, so it is turned back on
        // before the trigger is set.
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().SetTrigger("AnimTrigger");
        GetComponent<Animator>().SetInteger("AnimState", 1);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 localPos = new Vector2();

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.GetComponent<RectTransform>(),
                Input.mousePosition, eventData.enterEventCamera, out localPos))
        {           
            Color color = itemImage.color;
            // An alpha of 50 out of 255, about 20%, marks the item being dragged; SetAsDiffrent
            // uses the same value.
            color.a = 50f / 255;
            itemImage.color = color;
            MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().SetDrag(true, index);
            MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ResetIdleTimeCount();
        }        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().SetDrag(false, index);
    }

    /// <summary>
    /// Ending a drag releases the item the same way as lifting the pointer.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        OnPointerUp(eventData);
    }


    public void SetAsDiffrent()
    {
        Color color = itemImage.color;
        color.a = 50f / 255;
        itemImage.color = color;
    }

    public void ResumeItem(int type)
    {
        //0:恢复颜色
        //1:状态还原
        if(type == 0)
        {
            Color color = itemImage.color;
            color.a = 1f;
            itemImage.color = color;
        }
        else if(type == 1)
        {
            // Type 1 frees the slot in both DataCtrl and MergeUtils before hiding the object; type
            // values other than 0 and 1 do nothing.
            DataCtrl.Instance.MergePosObjLists[index] = 0;
            DataCtrl.Instance.SetMergePosObj(index, 0);
            MergeUtils.Instance.mergeItemLists[index] = null;
            MergeUtils.Instance.ResetTimePass(index);
            ResetCoinsColor();
            gameObject.SetActive(false);
        }
    }

	// Update is called once per frame
	void Update () {
		
	}
}
