// Plain stand-in of the engine's UI Text: not the engine.
namespace UnityEngine.UI
{
    public sealed class Text : Graphic
    {
        public string text = string.Empty;
    }
}
