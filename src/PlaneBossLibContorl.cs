using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaneBossLibContorl : MonoBehaviour
{
    
    public float SelfLength;
    public bool isShengCheng;

    // Start is called before the first frame update
    void Start()
    {
        // Length along z comes from the world-space bounds, so it includes scale and rotation.
        SelfLength = transform.GetComponent<MeshRenderer>().bounds.size.z;
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator CloseBroad()
    {
        // The board is hidden one second after this coroutine starts.
        yield return new WaitForSeconds(1f); 

        gameObject.SetActive(false);
    }
}
