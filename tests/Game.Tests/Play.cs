using System.Reflection;
using Example;
using Serialized;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Plays a level in the example's scene the way the example does: its frames (Program.Run),
    /// button presses and trigger contacts, and reads the talk panel.
    /// </summary>
    public static class Play
    {
        public static Scene Level(int level)
        {
            Scene scene = Scene.Build(level);
            Program.Run(0.2f);
            scene.StartButton.onClick.Invoke();
            return scene;
        }

        /// <summary>
        /// The line the talk panel shows, or null while it is hidden.
        /// </summary>
        public static string TalkLine(LevelBehaviours level)
        {
            return level.m_TalkPanel.activeSelf ? level.m_TalkPanel.transform.GetChild(0).GetComponent<Text>().text : null;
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
