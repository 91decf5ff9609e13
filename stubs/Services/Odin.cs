// Stand-in for the Odin Inspector package (Sirenix.OdinInspector): the editor attributes and serialized base class the scripts name; inert.
namespace Sirenix.OdinInspector
{
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public sealed class ButtonAttribute : System.Attribute
    {
        public ButtonAttribute() { }
        public ButtonAttribute(string name) { }
    }

    [System.AttributeUsage(System.AttributeTargets.All)]
    public sealed class DisableInPlayModeAttribute : System.Attribute
    {
    }

    public abstract class SerializedScriptableObject : UnityEngine.ScriptableObject
    {
    }
}
