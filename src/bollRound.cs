/*
 * A component whose Start and Update are both empty, so it does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class bollRound : MonoBehaviour
{

    void Start()
    {

    }
  
    void Update()
    {

    }
}
