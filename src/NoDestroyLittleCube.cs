using UnityEngine;

public class NoDestroyLittleCube : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // This object survives scene loads. Reloading a scene that contains it adds another
        // persistent copy.
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
