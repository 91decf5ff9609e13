// Stand-in for DOTween's getter/setter delegates and plugin option types (tween library): only what DOTween.To's signatures name.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }

    public struct NoOptions
    {
    }

    public struct ColorOptions
    {
    }
}
