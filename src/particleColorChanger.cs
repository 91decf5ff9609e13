/*
 * Every frame, in the editor too, copies each entry's gradient into the color-over-lifetime module
 * of every particle system listed in that entry, so gradient edits show immediately.
 */
using UnityEngine;

[ExecuteInEditMode]
public class particleColorChanger : MonoBehaviour
{
           [System.Serializable]
           public class colorChange
           {
                      public string Name;
                      public ParticleSystem[] colored_ParticleSystem;
                      public Gradient customer_Gradient;
           }

           public colorChange[] colorChangeList; 
           void Update()
           {
                      for (int i = 0; i < colorChangeList.Length; i++)
                      {
                                 for (int j = 0; j < colorChangeList[i].colored_ParticleSystem.Length; j++)
                                 {
                                            // The module is a struct, but it refers to the live
                                            // system, so setting color on this copy still changes
                                            // the particle system.
                                            ParticleSystem.ColorOverLifetimeModule col = colorChangeList[i].colored_ParticleSystem[j].colorOverLifetime;
                                            col.color = colorChangeList[i].customer_Gradient;
                                 }

                      }

           }

}
