/*
 * Serializable record of one text element's id and metrics: position, size, offsets, horizontal
 * advance and scale.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_TextElement
    {
        public int id;
        public float x;
        public float y;
        public float width;
        public float height;
        public float xOffset;
        public float yOffset;
        public float xAdvance;
        public float scale;
    }
}
