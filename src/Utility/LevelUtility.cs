using System.Collections;
using Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Utility
{
    /// <summary>
    /// Shortcuts the levels share: instructions, level specifics, talk lines, success and the
    /// minimap.
    /// </summary>
    public static class LevelUtility
    {
        public static void setInstructions(string text, bool show)
        {
            GameManagerMaster.instance.setInstructions(text);
            if (show)
            {
                GameManagerMaster.instance.ShowInstructnions();
            }
        }

        public static void setCurrentLevelSpecifitcs(GameObject specifics, bool active)
        {
            LevelManager.instance.CLevelSpecifics = specifics;
            specifics.SetActive(active);
        }

        /// <summary>
        /// Child i of the specifics object of the given level, 1 to 10.
        /// </summary>
        public static GameObject levelSpecificChild(int level, int i)
        {
            LevelManager manager = LevelManager.instance;
            GameObject[] specifics = { manager.m_l1Specifics, manager.m_l2Specifics, manager.m_l3Specifics, manager.m_l4Specifics, manager.m_l5Specifics,
                manager.m_l6Specifics, manager.m_l7Specifics, manager.m_l8Specifics, manager.m_l9Specifics, manager.m_l10Specifics };
            return specifics[level - 1].transform.GetChild(i).gameObject;
        }

        /// <summary>
        /// Shows the line on the talk panel after delay seconds and hides it seconds later, unless a
        /// dialog or a newer line has taken the panel since.
        /// </summary>
        public static void ShowTalk(float delay, string text, float seconds)
        {
            LevelManager.instance.lbehaviours.PlayCoroutine(Talk(delay, text, seconds));
        }

        static IEnumerator Talk(float delay, string text, float seconds)
        {
            yield return new WaitForSeconds(delay);
            GameObject line = LevelManager.instance.lbehaviours.m_TalkPanel.transform.GetChild(0).gameObject;
            line.GetComponent<Text>().text = text;
            line.SetActive(true);
            line.transform.parent.gameObject.SetActive(true);
            yield return new WaitForSeconds(seconds);
            if (line.GetComponent<Text>().text == text)
            {
                LevelManager.instance.lbehaviours.HideTalk();
            }
        }

        public static void TriggerSuccess()
        {
            LevelManager.instance.Success();
        }

        public static void ShowOnMiniMap(GameObject target)
        {
            SetMarker(target, true);
        }

        public static void HideFromMiniMap(GameObject target)
        {
            SetMarker(target, false);
        }

        static void SetMarker(GameObject target, bool active)
        {
            MapMarker marker = target.GetComponent<MapMarker>();
            if (marker != null)
            {
                marker.isActive = active;
            }
        }
    }
}
