using UnityEngine;

public class DestroyPlanebossroad : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Objects that fall below -1000 are switched off.
        if (gameObject.transform.position.y < -1000)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Road")
        {
            // Road and this object go away together on first contact.
            collision.transform.gameObject.SetActive(false);
            transform.gameObject.SetActive(false);
 
        }
    }
}
