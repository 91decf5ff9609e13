/*
 * Shows and hides a tappable UFO that, when tapped, opens the MergeUFODrop reward panel held in
 * ufoObj and hides itself.
 */
using UnityEngine;

public class MergeUFO : MonoBehaviour
{
    public GameObject ufoObj;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void ShowUFO(bool isShow)
    {
        if (isShow) 
        {
            // The arrival sound plays only when the game state is not GAMING.
            if (DataCtrl.Instance.GameState != GameStatus.GAMING)
            {
                AudioCtrl.Instance.PlaySfx(AudioSFXType.MergePrsentEgg);
            }

            gameObject.SetActive(true);
            // The Animator is disabled whenever the UFO hides, so it is re-enabled before its
            // trigger and state are set.
            GetComponent<Animator>().enabled = true;
            GetComponent<Animator>().SetTrigger("AnimTrigger");
            GetComponent<Animator>().SetInteger("AnimState", 0);
        }
        else
        {
            HideUFO();
        }
    }
    public void HideUFO()
    {
        GetComponent<Animator>().enabled = false;
        gameObject.SetActive(false);
    }

    public void OnBtnUFO()
    {
        // The drop panel is opened first, and the UFO stays hidden until ShowUFO(true) runs again.
        ufoObj.GetComponent<MergeUFODrop>().ShowUFODrop();
        HideUFO();
    }
}
