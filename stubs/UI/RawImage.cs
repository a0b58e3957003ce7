// Plain stand-in of the engine's UI RawImage: not the engine.
namespace UnityEngine.UI
{
    public sealed class RawImage : Graphic
    {
        public Texture texture;
    }
}
