/*
 * Static shortcuts into LevelManager.instance for the player, the player camera, the joystick, the
 * run button, the talk button and the guide arrow. Each call reads the current LevelManager, so
 * these helpers work only while a LevelManager instance exists.
 */
using Managers;
using UnityEngine;

namespace Utility
{
    public class CharacterUtil
    {
        /// <summary>
        /// Finds the player's child named "Arrow", turns it on or off, and assigns the Pointer
        /// target even when turning it off. Any exception, such as a missing child or Pointer, is
        /// logged rather than thrown.
        /// </summary>
        public static void PlayerArrowToLook(Transform lookAt, bool isActive)
        {
            try
            {
                GameObject arrow = LevelManager.instance.m_Player.transform.Find("Arrow").gameObject;
                if (isActive)
                {
                    arrow.SetActive(true);
                }
                else
                {
                    arrow.SetActive(false);
                }

                arrow.GetComponent<Pointer>().point = lookAt;
            }
            catch (System.Exception e)
            {
                Debug.LogError("Arrow Object is missing." + e.Message);
            }

        }


        /// <summary>
        /// Same as PlayerArrowToLook, except that the target goes through Pointer.setPointer
        /// instead of a field assignment.
        /// </summary>
        public static void SetPlayerArrowToLook(Transform lookAt, bool isActive)
        {
            try
            {
                GameObject arrow = LevelManager.instance.m_Player.transform.Find("Arrow").gameObject;
                if (isActive)
                {
                    arrow.SetActive(true);
                }
                else
                {
                    arrow.SetActive(false);
                }

                arrow.GetComponent<Pointer>().setPointer(lookAt);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Arrow Object is missing." + e.Message);
            }

        }

        /// <summary>
        /// Has no try/catch: if ArrowParent has no "Arrow" child or that child has no Pointer, the
        /// exception reaches the caller.
        /// </summary>
        public static void ArrowToLook(GameObject ArrowParent, Transform lookAt, bool isActive)
        {
            GameObject arrow = ArrowParent.transform.Find("Arrow").gameObject;
            if (isActive)
            {
                arrow.SetActive(true);
            }
            else
            {
                arrow.SetActive(false);
            }

            arrow.GetComponent<Pointer>().point = lookAt;

        }

        public static GameObject player()
        {
            return LevelManager.instance.m_Player;
        }
        /// <summary>
        /// Points the VehicleCamera on the player camera at the given character; switchCamToPlayer
        /// points it back at the player.
        /// </summary>
        public static void switchCam(GameObject character)
        {

            LevelManager.instance.m_PlayerCamera.GetComponent<CameraRelated.VehicleCamera>().target = character.transform;
        }
        public static void switchCamToPlayer()
        {

            LevelManager.instance.m_PlayerCamera.GetComponent<CameraRelated.VehicleCamera>().target = player().transform;
        }

        /// <summary>
        /// Calls GetComponent on each use; callers switch the returned joystick's enabled flag on
        /// and off.
        /// </summary>
        public static EasyJoystick JoyStick()
        {
            return LevelManager.instance.m_Joystick.GetComponent<EasyJoystick>();
        }

        public static void RunButton(bool enable)
        {
            if (enable)
            {
                LevelManager.instance.m_RunButton.SetActive(true);
            }
            else
            {
                LevelManager.instance.m_RunButton.SetActive(false);
            }

        }

        public static GameObject getTalkButton()
        {
            return LevelManager.instance.lbehaviours.m_TalkButton;
        }
    }
}
