/*
 * Plays a dissolve-style death on the parent object. Start caches the colour of the parent
 * renderer's last material and places this object according to the parent's SpecialPrefabLib
 * ModeType. Show later swaps the parent's materials for a dissolve material and tweens
 * "_DissolveThreshold" from 0 to 1 over 0.5 s, while a coroutine plays the particles partway
 * through. Show relies on Start having set Mode to the parent and on the parent having a Renderer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;

public class DeadEffect : MonoBehaviour
{
    public ParticleSystem effect;
    public Material DeadMat;
    public Material DeadBossMat;

    private Transform Mode;
    private Color ModeOriginColor;

    public bool noShowPEffect;

    private Vector3 parentMeshSize;

    void Awake()
    {
        DOTween.Init();
    }
    void Start()
    {
        Mode = transform.parent;
        if (Mode.GetComponent<Renderer>() && Mode.GetComponent<Renderer>().material)
        {
            // Both branches read the last material slot; with a single material that is index 0.
            if (Mode.GetComponent<Renderer>().materials.Length > 1)
            {
                ModeOriginColor = Mode.GetComponent<Renderer>().materials[Mode.GetComponent<Renderer>().materials.Length - 1].color;
            }
            else
            {
                ModeOriginColor = Mode.GetComponent<Renderer>().materials[Mode.GetComponent<Renderer>().materials.Length - 1].color;
            }
        }
        if (transform.parent.GetComponent<SpecialPrefabLib>())
        {
            if (transform.parent.GetComponent<SpecialPrefabLib>().ModeType == SmallLibType.Short)
            {
                // Short parents get the effect tripled in size and centred, Tall parents raise it
                // one local unit, and other types keep their position.
                transform.localScale *= 3;
                transform.localPosition = new Vector3(0, 0, 0);
            }
            if (transform.parent.GetComponent<SpecialPrefabLib>().ModeType == SmallLibType.Normal)
            {
                transform.localPosition = new Vector3(0, 0, 0);
            }

            if (transform.parent.GetComponent<SpecialPrefabLib>().ModeType == SmallLibType.Tall)
            {
                transform.localPosition = new Vector3(0, 1, 0);
            }
        }
    }

    [Button]
    public void Show()
    {
        // Renderers with several materials get DeadBossMat in every slot and skip the colour and
        // texture setup below.
        if(Mode.GetComponent<Renderer>().materials.Length> 1)
        {
            DeadBossMat.SetFloat("_DissolveThreshold", 0);
            Material[] mats = new Material[Mode.GetComponent<Renderer>().materials.Length];
            for (int i = 0; i < Mode.GetComponent<Renderer>().materials.Length; i++)
            {
                mats[i] = DeadBossMat;
            }
            Mode.GetComponent<Renderer>().materials = mats;

            foreach (Material mat in mats) {
                // Every entry is the same DeadBossMat, reset to 0 just above, so each tween starts
                // at 0 and drives it to 1.
                float matStartValue = mat.GetFloat("_DissolveThreshold");
                DOTween.To(() => {
                    return matStartValue;
                },
                x => {
                    mat.SetFloat("_DissolveThreshold", x);
                }, 1, 0.5f).SetEase(Ease.Linear);
            }
            StartCoroutine(PlayEffect());
            return;
        }

        Mode.GetComponent<Renderer>().material = DeadMat;

        Material _mat = Mode.GetComponent<Renderer>().material;
        // Copies the cached original colour into the dissolve material so the dying object keeps
        // its tint.
        Mode.GetComponent<Renderer>().material.SetColor("_Diffuse", ModeOriginColor);
        if (transform.parent.GetComponent<SpecialPrefabLib>())
        {
            if (transform.parent.GetComponent<SpecialPrefabLib>().ModeType == SmallLibType.Short)
            {
                Mode.GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(1, 0.03f));
                Mode.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(1.15f, 1f));
            }
        }
       
        Mode.GetComponent<Renderer>().material.SetFloat("_DissolveThreshold", 0);
        // The getter is read once when the tween starts, so the dissolve always runs linearly from
        // 0 to 1 over 0.5 s.
        float startValue = 0;
        DOTween.To(()=>{
            return startValue;
        },
        x=> {
            _mat.SetFloat("_DissolveThreshold", x);
        },1,0.5f).SetEase(Ease.Linear); 
        StartCoroutine(PlayEffect());
    }
    IEnumerator PlayEffect() {
        // Waiting 0.25 s starts the particles halfway through the 0.5 s dissolve; noShowPEffect
        // suppresses them.
        yield return new WaitForSeconds(0.25f);
        if (!noShowPEffect)
        {
            effect.Play();
        }
    }
    void Update()
    {
        
    }
}
