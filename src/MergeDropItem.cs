/*
 * Handles taps on a drop box in a board slot. A press inside the box's rectangle opens a small box
 * in place. For a stored value at or above MERGESMALLBOX, it removes the box and asks MergeBase to
 * show the big-drop popup for that slot. DeleteDropItem frees the slot in MergeUtils and hides the
 * object, clearing the saved value only when asked.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class MergeDropItem : MonoBehaviour, IPointerDownHandler {

    private int index;

    // Use this for initialization
    void Start () {
		
	}
	

    public void ShowDropItem(int idx)
    {
        index = idx;

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 localPos = new Vector2();

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.GetComponent<RectTransform>(),
                Input.mousePosition, eventData.enterEventCamera, out localPos))
        {
            // Values below MERGESMALLBOX take the small-box path; all other values take the
            // big-box path.
            if(DataCtrl.Instance.MergePosObjLists[index] < DataObject.MERGESMALLBOX)
            {
                OpenOneDrop();
            }
            else
            {
                DeleteDropItem(false);
                MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowBigDrop(index);
            }            
        }
    }

    public void OpenOneDrop()
    {
        DeleteDropItem(false);
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().OpendOneDropItem(index);
    }

    /// <summary>
    /// With the default false, DataCtrl keeps the slot's value, so the open or popup that follows
    /// can still read what the box held.
    /// </summary>
    public void DeleteDropItem(bool isClear = false)
    {
        if (isClear)
        {
            DataCtrl.Instance.MergePosObjLists[index] = 0;
            DataCtrl.Instance.SetMergePosObj(index, 0);
        }
        MergeUtils.Instance.mergeItemLists[index] = null;


        gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
		
	}
}
