using UnityEngine;
using UnityEngine.UI;
public class ChoseCarUI : MonoBehaviour
{

    public Image CirCarSprite;
    public Sprite[] AllCarSpr;
    public Button BtnLeft;
    public Button BtnRight;
    public int num;
    // Start is called before the first frame update
    void Start()
    {
        BtnLeft.onClick.AddListener(BtnToLeft);
        BtnRight.onClick.AddListener(BtnToRight);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BtnToLeft()
    {
        // num is kept in 0..AllCarSpr.Length-1; presses at either end do nothing, so the picture
        // never wraps around.
        if (num > 0)
            CirCarSprite.sprite = AllCarSpr[--num];
    }
    public void BtnToRight()
    {
        // With an empty AllCarSpr this test fails for num 0, so no index is read.
        if (num < AllCarSpr.Length - 1)
            CirCarSprite.sprite = AllCarSpr[++num];
    }
}
