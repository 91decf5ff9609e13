using UnityEngine;

/// <summary>
/// Holds the most recently awakened instance in a static field so other scripts can trigger the run
/// animation.
/// </summary>
public class PLayerModleAnimator : MonoBehaviour
{
    public ModleType modletype;
    public static PLayerModleAnimator _instance;
    public Animator PLayerModleAni;
    void Awake()
    {
        _instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
           
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sets the Animator bool "Run"; the controller needs a parameter with that exact name.
    /// </summary>
    public void ToRun()
    {
        PLayerModleAni.SetBool("Run", true);
    }
}
