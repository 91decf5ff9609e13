using UnityEngine;

public class MoneyLib : MonoBehaviour
{
    /// <summary>
    /// Hit points per coin, default 10, editable in the Inspector.
    /// </summary>
    [Header("金币血量")]
    public float MoneyHp = 10;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
