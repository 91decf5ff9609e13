using UnityEngine;

/// <summary>
/// Spawns 1000 copies of Prefab, each with its own random colour. The material is shared, so they
/// can still be drawn in instanced batches.
/// </summary>
public class SimpleGPUInstancingExample : MonoBehaviour {
           public Transform Prefab;
           public Material InstancedMaterial;
           void Awake() {
                      InstancedMaterial.enableInstancing = true; //It is necessary to enable GPU Instancing on the instanced material, MUST!

                      var distra = 4f;
                      for (int i = 0; i < 1000; i++) {
                                 // Each axis is in [-4, 4], and y is shifted up by 4, so the
                                 // copies fill a cube with x and z in [-4, 4] and y in [0, 8].
                                 var trans = Instantiate(Prefab, new Vector3(Random.Range(-distra, distra), distra + Random.Range(-distra, distra), Random.Range(-distra, distra)), Quaternion.identity);


                                 // A new block per object gives each one its own _Color without
                                 // making a new material.
                                 var block = new MaterialPropertyBlock();
                                 var color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
                                 // The colour only shows if the shader reads a property named
                                 // _Color.
                                 block.SetColor("_Color", color);

                                 trans.GetComponent<MeshRenderer>().SetPropertyBlock(block); //Set different params for each instanced objects with MPB, color will be different.
                      }
           }

}
