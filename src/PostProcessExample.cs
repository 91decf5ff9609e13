using UnityEngine;

[ExecuteInEditMode]
public class PostProcessExample : MonoBehaviour
{
           //Please add your post process material in Inspector.
           public Material PostProcessMat;

           /// <summary>
           /// Without a material the component disables itself, so OnRenderImage is never called
           /// with a null material.
           /// </summary>
           void Awake()
           {
                      if(PostProcessMat == null)
                      {
                                 enabled = false;
                                 return;
                      }

                      //Fix for Alpha UVs, don't delete until Unity fix the issue.
                      PostProcessMat.mainTexture = PostProcessMat.mainTexture;
           }

           /// <summary>
           /// Copies the camera image through PostProcessMat every frame, in edit mode as well.
           /// </summary>
           void OnRenderImage(RenderTexture src, RenderTexture dest)
           {
                      Graphics.Blit(src, dest, PostProcessMat);
           }

}
