/*
 * Holds a public HP value and a material; Start and Update do nothing.
 */
using UnityEngine;

public class CubeBarrier : MonoBehaviour
{
    public float HP;
    public Material HPBarrier_Color;
    private void Start()
    {
    }
    private void Update()
    {


    }


}
