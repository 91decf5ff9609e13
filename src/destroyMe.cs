/*
 * Hides its object rather than destroying it once deathtimer seconds pass while it is active; the
 * timer resets, so a reused object counts from zero again.
 */
using UnityEngine;

public class destroyMe : MonoBehaviour
{
           public float deathtimer = 10;

           private float timer;
           void Start()
           {

           }

           void Update()
           {
                      timer += Time.deltaTime;

                      if (timer >= deathtimer)
                      {
                                 timer = 0;
                                 this.gameObject.SetActive(false);
                      }

           }
}
