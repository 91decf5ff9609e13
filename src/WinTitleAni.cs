/*
 * Pops the win title in on Start with a 0.7 s OutBack scale tween, then shows the boss or normal
 * level object depending on CurrentType.
 */
using DG.Tweening;
using UnityEngine;

public enum WinTitleType
{
    Nomrol,
    Boss,
}
public class WinTitleAni : MonoBehaviour
{
    public WinTitleType CurrentType;
    public GameObject BossLv;
    public GameObject NomailLv;
    // Start is called before the first frame update
    void Start()
    {
        switch (CurrentType)
        {
            case WinTitleType.Nomrol:
                // The target z scale is 0, which flattens depth, and the OutBack ease overshoots
                // before settling. The level object is activated only after the tween completes.
                transform.DOScale(new Vector3(1,1,0), 0.7f).OnComplete(()=> {
                    ShowNomailDiamondAniamtor();
                }).SetEase(Ease.OutBack);
                break;
            case WinTitleType.Boss:
                transform.DOScale(new Vector3(1, 1, 0), 0.7f).OnComplete(() => {
                    ShowBossDiamondAniamtor();
                }).SetEase(Ease.OutBack);
                break;
        }
    }

    public void ShowBossDiamondAniamtor() {
        BossLv.gameObject.SetActive(true);
    }

    public void ShowNomailDiamondAniamtor() {
        NomailLv.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
