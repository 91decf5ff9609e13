/*
 * Component whose empty Start and Update give it no runtime behavior.
 */
using UnityEngine;

public class AllGoldObj : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
