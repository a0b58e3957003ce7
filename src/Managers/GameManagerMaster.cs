/*
 * Awake publishes the static instance, Start launches LevelManager's TutorialWait coroutine, and
 * Update polls the fail flag and LevelState each frame to open panels. The start button calls
 * StartLevel, which hides the pop-up and dispatches to LevelManager by level number.
 */
using UnityEngine;
using UnityEngine.UI;
using Utility;

namespace Managers
{
    /// <summary>
    /// Sits on the game-manager object: starts the tutorial gate, runs the level chosen in
    /// LevelState.CurrentLevel from the start pop-up, and shows the instructions, fail and
    /// level-complete panels.
    /// </summary>
    public class GameManagerMaster : MonoBehaviour
    {
        /// <summary>
        /// Awake overwrites this, so a second GameManagerMaster would replace the first.
        /// </summary>
        public static GameManagerMaster instance;

        public GameObject m_UpButton;
        public GameObject m_StartPopUp;
        public GameObject m_InstructionsPanel;
        public Text m_InstructionsText;
        public GameObject m_FailPanel;
        public GameObject m_LevelCompletePanel;

        [HideInInspector]
        public bool isfailed = false;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            // LevelManager.instance must be set by the time Start runs, or this throws before the
            // coroutine starts.
            StartCoroutine(LevelManager.instance.TutorialWait());
        }

        void Update()
        {
            // Update polls every frame and only ever opens these panels; nothing here closes them
            // once shown.
            if (isfailed && !m_FailPanel.activeSelf)
            {
                m_FailPanel.SetActive(true);
            }
            if (LevelState.levelCleared() && !m_LevelCompletePanel.activeSelf)
            {
                m_LevelCompletePanel.SetActive(true);
            }
        }

        public void ShowStartPopUp()
        {
            m_StartPopUp.SetActive(true);
        }

        /// <summary>
        /// The start pop-up's button: LevelOne for level 1 up to LevelTen for level 10.
        /// </summary>
        public void StartLevel()
        {
            LevelManager manager = LevelManager.instance;
            // The index is CurrentLevel - 1, so level 3 runs LevelThree; 0 or 11 throws
            // IndexOutOfRangeException after the pop-up is already hidden.
            System.Action[] levels = { manager.LevelOne, manager.LevelTwo, manager.LevelThree, manager.LevelFour, manager.LevelFive,
                manager.LevelSix, manager.LevelSeven, manager.LevelEight, manager.LevelNine, manager.LevelTen };
            m_StartPopUp.SetActive(false);
            levels[LevelState.CurrentLevel - 1]();
        }

        public void setInstructions(string text)
        {
            m_InstructionsText.text = text;
        }

        public void ShowInstructnions()
        {
            m_InstructionsPanel.SetActive(true);
        }

        public void HideInstructions()
        {
            m_InstructionsPanel.SetActive(false);
        }

        public void PauseCamMovement()
        {
            LevelManager.instance.StopCameraRotation();
        }
    }
}
