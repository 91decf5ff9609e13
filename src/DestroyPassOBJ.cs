/*
 * Deactivates objects entering this trigger: Enemy-tagged ones only in Wall levels,
 * CubeBarrier-tagged ones in any level.
 */
using UnityEngine;

public class DestroyPassOBJ : MonoBehaviour
{
	void Start () {
		
	}
	
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        // Needs UIManager._instance set before any trigger fires.
        if (UIManager._instance.leveltype.Equals(LevelType.Wall) && other.tag.Equals("Enemy"))
        {
            other.gameObject.SetActive(false);
        }
		
        if (other.tag.Equals("CubeBarrier"))
        {
            other.gameObject.SetActive(false);
        }
		
    }
}
