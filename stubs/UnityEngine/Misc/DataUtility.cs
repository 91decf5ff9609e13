// Stand-in for UnityEngine.Sprites.DataUtility (Unity engine): a sprite's inner UV rectangle; the whole texture, since no atlas is here.
namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        public static Vector4 GetInnerUV(Sprite sprite) => new Vector4(0f, 0f, 1f, 1f);
    }
}
