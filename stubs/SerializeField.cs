// Plain stand-in of the engine's inspector attribute: not the engine; it changes nothing here.
namespace UnityEngine
{
    public sealed class SerializeField : System.Attribute
    {
    }
}
