/*
 * A trigger volume that ends the level or hands control to the level behaviours when a matching
 * collider enters. In LEVEL_END mode it matches by tag or by layer, freezes the body's Rigidbody,
 * clears the guide arrow flag and calls Success on the LevelManager above it. In LEVEL_MANAGER
 * mode it matches by tag, clears the arrow flag, freezes the body, can reposition the player
 * through LevelManager.PlayerPosNRot, and calls one of two generic trigger methods. It has no
 * next-state handling.
 */
using Managers;
using UnityEngine;
using Utility;

namespace Triggers
{
    public class TriggerLevelEnd : MonoBehaviour
    {
        public DetectionBase detectionBase;
        public CallType callType;
        public MethodCall methodCall;
        public bool showDoingWrongInfo;
        [Multiline]
        public string instructionsText;
        public GameObject particles;
        public bool RequirePosition;

        /// <summary>
        /// Layer index compared against the collider's layer in LAYER detection.
        /// </summary>
        private int PLAYER = 8;

        public string m_Tag = "Player";

        public enum MethodCall
        {
            GENERIC_TRIGGER,
            GENERIC_2_TRIGGER
        }
        public enum CallType
        {
            LEVEL_END,
            LEVEL_MANAGER
        }
        public enum DetectionBase
        {
            TAG,
            LAYER
        }


        void Awake()
        {
        }
        void OnTriggerEnter(Collider other)
        {
            if (callType.Equals(CallType.LEVEL_END))
            {
                if (detectionBase.Equals(DetectionBase.TAG))
                {
                    if (other.gameObject.CompareTag(m_Tag))
                    {

                        if (particles != null)
                        {
                            particles.SetActive(false);
                        }
                        if (other.gameObject.GetComponent<Rigidbody>() != null)
                        {
                            other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                        }
                        else if (other.gameObject.GetComponentInParent<Rigidbody>() != null)
                        {
                            other.gameObject.GetComponentInParent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                        }

                        LevelState.ArrowNotNeeded();
                        // Success is looked up through the parents, so this trigger must sit on or
                        // under the LevelManager's object.
                        this.gameObject.GetComponentInParent<LevelManager>().Success();
                    }
                }
                else if (detectionBase.Equals(DetectionBase.LAYER))
                {
                    if (other.gameObject.layer == PLAYER)
                    {
                        if (particles != null)
                        {
                            particles.SetActive(false);
                        }
                        // Unlike the TAG branch, this line has no null check: the collider needs a
                        // Rigidbody on itself or on a parent.
                        other.gameObject.GetComponentInParent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

                        LevelState.ArrowNotNeeded();
                        this.gameObject.GetComponentInParent<LevelManager>().Success();
                    }
                }
            }
            else if (callType.Equals(CallType.LEVEL_MANAGER))
            {
                if (other.gameObject.CompareTag(m_Tag))
                {
                    if (particles != null)
                    {
                        particles.SetActive(false);
                    }
                    // In this mode every tagged entry clears the arrow flag before the generic
                    // trigger runs.
                    LevelState.ArrowNotNeeded();
                    // The Rigidbody the collider belongs to, on its own object or on a parent, is
                    // frozen here.
                    if (other.gameObject.GetComponentInParent<Rigidbody>() != null)
                    {
                        other.gameObject.GetComponentInParent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    }
                    switch (methodCall)
                    {
                        case MethodCall.GENERIC_TRIGGER:
                            if (RequirePosition)
                            {
                                // The player is placed through LevelManager at the pose of child
                                // 0, so RequirePosition needs at least one child.
                                LevelManager.instance.PlayerPosNRot(this.transform.GetChild(0).transform.position, this.transform.GetChild(0).transform.rotation);
                            }
                            LevelManager.instance.lbehaviours.GenericTrigger();
                            break;
                        case MethodCall.GENERIC_2_TRIGGER:
                            if (RequirePosition)
                            {
                                LevelManager.instance.PlayerPosNRot(this.transform.GetChild(0).transform.position, this.transform.GetChild(0).transform.rotation);
                            }
                            LevelManager.instance.lbehaviours.Generic2Trigger();
                            break;
                    }


                }
                else
                {
                    // Untagged colliders only get instructions in LEVEL_MANAGER mode and only when
                    // showDoingWrongInfo is set.
                    if (showDoingWrongInfo)
                    {
                        GameManagerMaster gmm = FindObjectOfType<GameManagerMaster>();
                        gmm.setInstructions(instructionsText);
                        gmm.ShowInstructnions();
                    }
                }
            }
        }

        /// <summary>
        /// Hides the instructions for any collider that leaves and expects a GameManagerMaster in
        /// the scene.
        /// </summary>
        void OnTriggerExit(Collider other)
        {
            FindObjectOfType<GameManagerMaster>().HideInstructions();
        }
    }
}
