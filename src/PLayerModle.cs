/// <summary>
/// Row of PLayerModleData.PLayerModleList. No code reads a member, so it has none.
/// </summary>
public class PLayerModle
{
}
