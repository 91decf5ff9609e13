/*
 * While ShowFullPowerAnimation is true, Update turns the mesh renderer on once and scrolls the
 * material's main texture offset diagonally with time. When the flag turns false, the renderer is
 * turned off once. isShowMeshRen keeps those enable and disable calls from repeating every frame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndLessFullPower : MonoBehaviour
{
    public Material mat;
    public MeshRenderer meshRen;
    public bool ShowFullPowerAnimation = false;

    private bool isShowMeshRen = false;
    private void Awake()
    {
        DOTween.Init();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (ShowFullPowerAnimation)
        {
            if(!isShowMeshRen)
            {
                isShowMeshRen = true;
                meshRen.enabled = true;
            }
            float x = Time.time * -10;
            float y = Time.time * 10;
            mat.SetTextureOffset("_MainTex", new Vector2(x, y));
        }
        else
        {
            if(isShowMeshRen)
            {
                isShowMeshRen = false;
                meshRen.enabled = false;
            }
        }
    }


    public void powerAnimation()
    {

    }
}
