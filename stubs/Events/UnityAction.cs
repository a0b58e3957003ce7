// Plain stand-in of the engine's UnityAction: not the engine.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
