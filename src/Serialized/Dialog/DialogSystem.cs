using Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Serialized.Dialog
{
    /// <summary>
    /// One dialog and its lines. It opens the talk panel on the first line; each Dialog call shows
    /// the next line, spoken by the first (0) or the second (1) person, and after the last line it
    /// closes.
    /// </summary>
    public class DialogSystem : MonoBehaviour
    {
        [Multiline]
        public string[] m_Lines;

        GameObject m_Panel;
        GameObject m_Button;
        bool m_OnFinish;
        Animator[] m_Persons;
        int m_Line;

        public void InitateDialog(GameObject panel, GameObject button, bool onFinish, Animator first, Animator second)
        {
            m_Panel = panel;
            m_Button = button;
            m_OnFinish = onFinish;
            m_Persons = new Animator[] { first, second };
            m_Line = 0;
            m_Panel.SetActive(true);
            ShowLine(0);
        }

        public void Dialog(int option)
        {
            m_Line++;
            if (m_Line < m_Lines.Length)
            {
                ShowLine(option);
                return;
            }
            m_Persons[0].SetBool("talk", false);
            m_Persons[1].SetBool("talk", false);
            m_Panel.SetActive(false);
            m_Button.SetActive(false);
            if (m_OnFinish)
            {
                LevelManager.instance.DialogFinished();
            }
        }

        void ShowLine(int speaker)
        {
            GameObject line = m_Panel.transform.GetChild(0).gameObject;
            line.GetComponent<Text>().text = m_Lines[m_Line];
            line.SetActive(true);
            m_Persons[speaker].SetBool("talk", true);
            m_Persons[1 - speaker].SetBool("talk", false);
        }
    }
}
