using System.Reflection;
using Example;
using Serialized;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Plays a level in the example's scene the way the example does: frames, button presses and
    /// trigger contacts.
    /// </summary>
    public static class Play
    {
        public static Scene Level(int level)
        {
            Scene scene = Scene.Build(level);
            Run(0.2f);
            scene.StartButton.onClick.Invoke();
            return scene;
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.001f; t += 0.1f)
            {
                Engine.Frame(0.1f);
            }
        }

        public static void Enter(GameObject zone, GameObject body)
        {
            zone.SendMessage("OnTriggerEnter", body.GetComponent<Collider>());
        }

        public static void Exit(GameObject zone, GameObject body)
        {
            zone.SendMessage("OnTriggerExit", body.GetComponent<Collider>());
        }

        /// <summary>
        /// Sets the level's step counter, as the value saved in the scene does.
        /// </summary>
        public static void Step(LevelBehaviours behaviours, int step)
        {
            typeof(LevelBehaviours).GetField("actionCount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(behaviours, step);
        }
    }
}
