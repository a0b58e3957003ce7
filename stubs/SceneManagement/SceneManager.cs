// Plain stand-in of the engine's SceneManager: not the engine; the scripts call none of it.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
