using UnityEngine;

public class bosswaning : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BossInstance()
    {
        // Requires CarMove._instance to exist when this runs.
        CarMove._instance.BossCome();
    }

    /// <summary>
    /// 动画播放完关闭物体
    /// </summary>
    public void CloseGameObj()
    {
        // Only hidden, so the object can be shown again later.
        gameObject.SetActive(false);
    }
}
