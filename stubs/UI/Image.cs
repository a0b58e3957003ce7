// Plain stand-in of the engine's UI Image: not the engine.
namespace UnityEngine.UI
{
    public sealed class Image : Graphic
    {
        public Sprite sprite;
    }
}
