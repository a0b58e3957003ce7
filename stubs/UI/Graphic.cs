// Plain stand-in of the engine's UI Graphic: not the engine; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        /// <summary>
        /// Stand-in only: the alpha the last cross fade goes to.
        /// </summary>
        public float alpha = 1;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            this.alpha = alpha;
        }
    }
}
