// Plain stand-in of the engine's Texture: not the engine.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }
}
