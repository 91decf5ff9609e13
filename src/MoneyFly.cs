using UnityEngine;

public class MoneyFly : MonoBehaviour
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
    /// The object is only deactivated; it is not destroyed.
    /// </summary>
    public void OnDestroySS()
    {
        gameObject.SetActive(false);

    }
}
