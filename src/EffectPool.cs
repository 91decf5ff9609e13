/*
 * Controls a pooled effect object. Move floats and fades its Text, and Update hides it after
 * DestroyBulletTime; for Prolife, outside mode 1, it first places a scaled BlueBarrier from
 * BulletManager at its position.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EffectPool : MonoBehaviour
{
    
    public effType effType;

    void Awake()
    {
        DOTween.Init();
    }
    void Start()
    {
        
    }
    public void Move()
    {
        // Resets alpha to 1 first, so a reused pooled text starts visible before fading to 0.
        gameObject.GetComponent<Text>().color = new Color(gameObject.GetComponent<Text>().color.r, gameObject.GetComponent<Text>().color.g, gameObject.GetComponent<Text>().color.b, 1);
        gameObject.GetComponent<RectTransform>().localScale = Vector3.one * 0.5f;
        // Rises 150 units over the same 0.5 seconds as the fade.
        gameObject.GetComponent<RectTransform>().DOAnchorPosY(gameObject.GetComponent<RectTransform>().anchoredPosition.y + 150, 0.5f);   
        gameObject.GetComponent<Text>().DOColor(new Color(gameObject.GetComponent<Text>().color.r, gameObject.GetComponent<Text>().color.g, gameObject.GetComponent<Text>().color.b, 0), 0.5f);
    }

    public float DestroyBulletTime = 0.1f;

    // Update is called once per frame
    float times;
    void Update()
    {
        times += Time.deltaTime;
        if(times > DestroyBulletTime)
        {
            switch (effType)
            {
                case effType.Prolife:
                    if(DataCtrl.Instance.CurrentMode!=1)
                    {
                        // Takes a barrier from BulletManager's pool, grows it to scale 2 at this
                        // position and parents it under the AllEffPool object.
                        GameObject BlueBarrier = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.BlueBarrier);
                        BlueBarrier.transform.position = this.transform.position;
                        BlueBarrier.transform.DOScale(new Vector3(2, 2, 2), 0.5f);
                        GameObject AllEffPool = GameObject.Find("AllEffPool");
                        BlueBarrier.transform.SetParent(AllEffPool.transform);
                    }
                    
                    break;
            }
            
            this.gameObject.SetActive(false);
            // Update stops once the object is inactive, so the timer is reset here and the next
            // activation waits the full DestroyBulletTime.
            times = 0;
        }
    }
}
