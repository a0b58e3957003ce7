// Plain stand-in of the engine's Camera: not the engine and no renderer; Render draws nothing.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public int pixelWidth = 1280;
        public int pixelHeight = 720;
        public RenderTexture targetTexture;

        public void Render()
        {
        }
    }
}
