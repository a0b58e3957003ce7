// Plain stand-in of the engine's MonoBehaviour: not the engine, only what the game's scripts call.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield at once; Engine.Frame goes on with it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            coroutine.Step();
            return coroutine;
        }
    }
}
