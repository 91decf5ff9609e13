// Stand-in for DOTween's enums (tween library): the ease, update, rotate and path settings the game passes.
namespace DG.Tweening
{
    // Unset means DOTween's default ease (OutQuad).
    public enum Ease
    {
        Unset,
        Linear,
        InOutQuad,
        InQuart,
        InCirc,
        OutCirc,
        InOutCirc,
        OutQuint,
        OutBack,
    }

    // All update types run once a frame after the Updates in this stand-in.
    public enum UpdateType
    {
        Normal,
        Late,
    }

    public enum RotateMode
    {
        // Shortest way to the end angles.
        Fast,
        // The full difference of the euler angles (a 720 degree spin turns twice).
        FastBeyond360,
    }

    public enum PathType
    {
        Linear,
        CatmullRom,
    }

    public enum PathMode
    {
        Full3D,
    }
}
