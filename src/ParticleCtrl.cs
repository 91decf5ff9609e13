using UnityEngine;

/// <summary>
/// Turns off its own object once the particle system has stopped, so the effect can be played again
/// later.
/// </summary>
public class ParticleCtrl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Runs a GetComponent lookup every frame.
        if (GetComponent<ParticleSystem>().isStopped)
        {
            gameObject.SetActive(false);
        }
    }
}
