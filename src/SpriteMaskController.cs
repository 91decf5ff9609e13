/*
 * On enable, also in the editor, reads the sprite's inner UV rectangle and writes it to _CustomUVS
 * on the shared material, so every renderer using that material sees it.
 */
using UnityEngine;
using UnityEngine.Sprites;

[ExecuteInEditMode]
public class SpriteMaskController : MonoBehaviour {
           private SpriteRenderer m_spriteRenderer;
           private Vector4 m_uvs;

           void OnEnable() {
                      m_spriteRenderer = GetComponent<SpriteRenderer>();
                      m_uvs = DataUtility.GetInnerUV(m_spriteRenderer.sprite);
                      m_spriteRenderer.sharedMaterial.SetVector("_CustomUVS", m_uvs);

           }

}
