using UnityEngine;
using DG.Tweening;

public class ObstacleAnimationShow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // This runs once at Start, not on each pooled reactivation.
        PAnimationManager.Share.LeftXRotateAnimation(this.transform);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
