using UnityEngine;

public class BossDiamond : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Both methods depend on CarMove._instance existing when they are called.
    /// </summary>
    public void ShowAddNum() {
        CarMove._instance.HitShowBossWinUIAni();
    }

    public void ShowMoneyImg() {
        CarMove._instance.BossDiamond.gameObject.SetActive(true);
    }
}
