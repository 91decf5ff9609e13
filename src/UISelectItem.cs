/*
 * Fills the coming-soon and trying labels at Start, stores the index pair from SetData for callers
 * to read back through GetIdx and GetChildId, and shows a fixed message through UpgradeTip.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISelectItem : MonoBehaviour
{
    public Text commingSoon;
    public Text tring;

    private int idx;
    private int childId;

    private void Start()
    {
        commingSoon.text = DataCtrl.Instance.LocalizationData.comingSoon;
        tring.text = DataCtrl.Instance.LocalizationData.trying;
    }

    public void SetData(int idx, int childId)
    {
        this.idx = idx;
        this.childId = childId;
    }

    public int GetIdx()
    {
        return idx;
    }

    public int GetChildId()
    {
        return childId;
    }

    private void Update()
    {
        
    }

    public void UpgradeTip()
    {
        Msg.Instance.ShowMsg("点击界面下方按钮强化角色!", false);
    }
}
