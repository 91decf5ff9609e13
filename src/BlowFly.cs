/*
 * Disables its own GameObject once more than 0.5 seconds have built up, and on trigger contact
 * with an Enemy or CubeBarrier places a weightlessness effect under the target and launches it.
 */
using UnityEngine;

public class BlowFly : MonoBehaviour
{
    float times;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        times += Time.deltaTime;
        if (times>0.5f)
        {
            transform.gameObject.SetActive(false);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy" || other.tag == "CubeBarrier")
        {
            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.weightlessness).transform.position = new Vector3(other.transform.position.x, 0.5f, other.transform.position.z);
            // Velocity works out to (0, 65, 58.5).
            other.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 1, 2 - 1.1f) * 65;
        }
    }
}
