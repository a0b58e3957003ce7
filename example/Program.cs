/*
 * Program reads results from the Scene fields, the LevelManager and LevelState, and drives time
 * only through Run. Build must come first, because it sets LevelState.CurrentLevel, which the
 * start button's StartLevel listener reads. The level-end step fakes the trigger contact, then
 * polls until GameManagerMaster.Update sees the cleared level and opens its panel.
 */
using System;
using Managers;
using Triggers;
using UnityEngine;
using Utility;

namespace Example
{
    /// <summary>
    /// The start: builds the scene of level N (1 to 10, default 1), runs frames, presses the start
    /// pop-up's button, walks the player into the level-end zone and runs frames until the
    /// level-complete panel shows, printing each step.
    /// </summary>
    public static class Program
    {
        const float FRAME = 0.1f;

        public static int Main(string[] args)
        {
            // int.Parse throws on text that is not a number; a number outside 1 to 10 passes here
            // and fails only when StartLevel indexes its ten-entry array with it minus one.
            int level = args.Length > 0 ? int.Parse(args[0]) : 1;
            Scene scene = Scene.Build(level);
            LevelManager manager = scene.Manager;
            Console.WriteLine("Level " + level + ": scene built");
            Run(1f);
            Console.WriteLine("Start pop-up shown: " + scene.Master.m_StartPopUp.activeSelf);
            scene.StartButton.onClick.Invoke();
            Console.WriteLine("Pressed start; instructions: " + scene.Master.m_InstructionsText.text);
            Run(0.5f);
            Console.WriteLine("Player at " + scene.Player.transform.position);
            // Petter, Rose and Timmy are made inactive, so they print as not in the level unless
            // the level's start turned them on.
            foreach (GameObject person in new GameObject[] { manager.lbehaviours.m_Mother, manager.lbehaviours.m_Son, manager.lbehaviours.m_Friend,
                manager.lbehaviours.m_MrPetter, manager.lbehaviours.m_MissRose, manager.lbehaviours.m_Timmy, manager.lbehaviours.m_Bike })
            {
                Console.WriteLine("  " + person.name + (person.activeSelf ? " at " + person.transform.position : " not in the level"));
            }
            Pointer arrow = scene.Player.transform.Find("Arrow").GetComponent<Pointer>();
            Console.WriteLine("Arrow points at " + (arrow.point != null ? arrow.point.name : "nothing") + ", shown: " + arrow.gameObject.activeSelf);
            for (int second = 0; second < 3; second++)
            {
                Run(1f);
                Console.WriteLine("Timer " + manager.m_TimeText.text);
            }

            Console.WriteLine("Player walks into the level end zone");
            scene.Player.transform.position = scene.LevelEnd.transform.position;
            // SendMessage calls OnTriggerEnter on LevelEnd's components directly with the player's
            // collider, so the level-end logic runs without a physics contact.
            scene.LevelEnd.SendMessage("OnTriggerEnter", scene.Player.GetComponent<Collider>());
            bool told = false;
            // Stops when the panel opens or after about 100 frames of FRAME, ten seconds.
            for (float waited = 0; !scene.Master.m_LevelCompletePanel.activeSelf && waited < 10f; waited += FRAME)
            {
                Run(FRAME);
                // told limits the success line to the first frame on which the camera's
                // RotateAroundObject is enabled.
                if (!told && manager.m_PlayerCamera.GetComponent<CameraRelated.RotateAroundObject>().enabled)
                {
                    told = true;
                    Console.WriteLine("Success: camera circles " + manager.m_PlayerCamera.GetComponent<CameraRelated.RotateAroundObject>().player.name
                        + ", volume " + manager.m_GameManager.GetComponent<AudioSource>().volume + ", arrow shown: " + arrow.gameObject.activeSelf);
                }
            }
            Console.WriteLine("Level cleared: " + LevelState.levelCleared() + ", level complete panel shown: " + scene.Master.m_LevelCompletePanel.activeSelf);
            return 0;
        }

        /// <summary>
        /// Runs frames of FRAME seconds for the given time.
        /// </summary>
        public static void Run(float seconds)
        {
            // The 0.001 margin keeps float drift from adding an extra frame: Run(1f) runs ten
            // frames and Run(0.5f) five.
            for (float t = 0; t < seconds - 0.001f; t += FRAME)
            {
                Engine.Frame(FRAME);
            }
        }
    }
}
