// Plain stand-in of the engine's UI Button: not the engine. A press is onClick.Invoke().
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public sealed class Button : Behaviour
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }
}
