// Stand-in for UnityEngine.Texture, RenderTexture, Sprite and RuntimeAnimatorController (Unity engine): named asset placeholders with no content.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }
}
