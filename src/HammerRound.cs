/*
 * Swings this object around Cir about the world z axis at num times RoundSpeed degrees per second;
 * Hammer flips the sign of num through the static _instance.
 */
using UnityEngine;

public class HammerRound : MonoBehaviour
{
    public static HammerRound _instance;

    public float num = -1;

    public float RoundSpeed;

    public Transform Cir;

    public bool isRound;

    private void Awake()
    {
        _instance = this;
    }
    private void Start()
    {

    }

    void Update()
    {

        transform.RotateAround(Cir.transform.position, Vector3.forward, num * RoundSpeed * Time.deltaTime);
    }
}
