using UnityEngine;

public class CSJAIQIYIMsg : MonoBehaviour
{
    /// <summary>
    /// Start runs after every Awake in the scene, so CSJSDKManager.instance is already set if its
    /// object was present at load.
    /// </summary>
    void Start()
    {
        CSJSDKManager.instance.LoginGame();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
