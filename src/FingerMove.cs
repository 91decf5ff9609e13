using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FingerMove : MonoBehaviour
{
    public SkillGuideType type;
    private float startY;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        switch (type)
        {
            case SkillGuideType.finger:
                // The finger only moves back toward the band between -50 and 20; inside that band
                // it stays still.
                if (transform.GetComponent<RectTransform>().localPosition.y > 20)
                {
                    transform.Translate(Vector3.down * 0.1f);
                }
                else if(transform.GetComponent<RectTransform>().localPosition.y < -50)
                {
                    transform.Translate(Vector3.up * 0.1f);
                }
                break;
            case SkillGuideType.text:
                // This starts a new colour tween every frame, all running alongside one another.
                ShowColor();
                break;
            default:
                break;
        }
     
    }

    public void upMove()
    {
        // The up move aims at y -85 and the down move returns to the starting y; each one starts
        // the other when it ends, so the loop never stops.
        startY = transform.position.y;
        transform.DOMoveY(-85f, 1f).OnComplete(delegate { DownMove(); }).SetEase(Ease.InOutQuad);
    }
    public void DownMove()
    {
        transform.DOMoveY(startY, 1f).OnComplete(delegate { upMove(); }).SetEase(Ease.InOutQuad);
    }
    public void ShowColor()
    {
        transform.GetComponent<Text>().DOColor(new Color(1,1,1,0), 1f).OnComplete(delegate { CloseColor(); }).SetEase(Ease.InOutQuad);
    }
    public void CloseColor()
    {
        transform.GetComponent<Text>().DOColor(new Color(1, 1, 1, 1), 1f).OnComplete(delegate { ShowColor(); }).SetEase(Ease.InOutQuad);
    }
}
