/*
 * A trigger volume that reacts to colliders entering it. In LEVEL_END mode a matching collider,
 * chosen by tag or by layer, has its Rigidbody frozen, the guide arrow flag cleared and Success
 * called on the LevelManager above this object. In LEVEL_MANAGER mode only the tag is checked: the
 * trigger can first activate a next state and point an arrow at it, then it freezes the body, can
 * move it to the pose of its first child, and calls one of two generic trigger methods. Colliders
 * without the tag can show instruction text, and any collider leaving hides it.
 */
using System;
using Managers;
using UnityEngine;
using Utility;
using Virtual;

namespace Triggers
{
    public class TransistionIntoState : MonoBehaviour
    {
        public DetectionBase detectionBase;
        public CallType callType;
        public MethodCall methodCall;
        public GameObject particles;
        public bool RequirePosition;

        public bool showDoingWrongInfo;


        [Header("If Job Requires Next State")]
        public bool isNextState;
        public UpdateArrow updateArrow;
        public GameObject m_NextState;
        /// <summary>
        /// Only assigned in checkNextState, where it becomes this trigger's own object on the first
        /// call; it is the object hidden from the minimap.
        /// </summary>
        private GameObject m_PreviousState;
        private IPlayerMovementListener listener;

        [Multiline]
        public string instructionsText;

        /// <summary>
        /// Layer index compared against the collider's layer in LAYER detection.
        /// </summary>
        private int PLAYER = 8;

        /// <summary>
        /// Used by TAG detection and by LEVEL_MANAGER mode, which always checks the tag whatever
        /// detectionBase says.
        /// </summary>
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
        public enum UpdateArrow
        {
            UPDATE_PLAYER_ARROW,
            UPDATE_VEHICLE_ARROW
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
                        // The collider's own Rigidbody is tried first, then one on a parent; if
                        // neither exists nothing is frozen and the level still succeeds.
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
                        // under the object that holds the LevelManager.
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
                        // LAYER mode assumes the collider belongs to a Rigidbody, on its own object
                        // or on a parent; without one this line throws.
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
                    // The next state is activated and the arrow repointed before the body is
                    // frozen and the generic trigger runs.
                    if (isNextState)
                    {
                        checkNextState(other.gameObject);
                    }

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
                    // RequirePosition moves the body whose Rigidbody was frozen above, so a collider
                    // on a child of the player moves the whole player; without a Rigidbody it moves
                    // the collider's own object.
                    Rigidbody body = other.gameObject.GetComponentInParent<Rigidbody>();
                    Transform placed = body != null ? body.transform : other.gameObject.transform;
                    switch (methodCall)
                    {
                        case MethodCall.GENERIC_TRIGGER:
                            if (RequirePosition)
                            {
                                // Child 0 of this trigger gives the target position and rotation,
                                // so RequirePosition needs at least one child.
                                placed.SetPositionAndRotation(this.transform.GetChild(0).transform.position, this.transform.GetChild(0).transform.rotation);
                            }
                            LevelManager.instance.lbehaviours.GenericTrigger();
                            break;
                        case MethodCall.GENERIC_2_TRIGGER:
                            if (RequirePosition)
                            {
                                placed.SetPositionAndRotation(this.transform.GetChild(0).transform.position, this.transform.GetChild(0).transform.rotation);
                            }
                            LevelManager.instance.lbehaviours.Generic2Trigger();
                            break;

                    }


                }
                else
                {
                    // Colliders without the tag get instructionsText only when showDoingWrongInfo
                    // is set; LEVEL_END mode shows nothing for them.
                    if (showDoingWrongInfo)
                    {
                        // GameManagerMaster is searched for in the scene on each such entry.
                        GameManagerMaster gmm = FindObjectOfType<GameManagerMaster>();
                        gmm.setInstructions(instructionsText);
                        gmm.ShowInstructnions();
                    }
                }
            }
        }

        /// <summary>
        /// Runs for every collider that leaves, tagged or not, and expects a GameManagerMaster in
        /// the scene.
        /// </summary>
        void OnTriggerExit(Collider other)
        {
            FindObjectOfType<GameManagerMaster>().HideInstructions();
        }

        /// <summary>
        /// Does nothing when m_NextState is unset. Otherwise it activates the next state, shows it
        /// on the minimap, points the player's arrow at it and hides this trigger from the minimap.
        /// </summary>
        public void checkNextState(GameObject collidingObject)
        {

            if (m_NextState != null)
            {
                m_NextState.SetActive(true);
                if (isNextState)
                {
                    LevelUtility.ShowOnMiniMap(m_NextState);
                }
                // The vehicle option goes through SetPlayerArrowToLook, which uses
                // Pointer.setPointer; the player option assigns Pointer.point directly.
                if (updateArrow.Equals(UpdateArrow.UPDATE_VEHICLE_ARROW))
                {
                    CharacterUtil.SetPlayerArrowToLook(m_NextState.transform, true);
                }
                else if (updateArrow.Equals(UpdateArrow.UPDATE_PLAYER_ARROW))
                {
                    CharacterUtil.PlayerArrowToLook(m_NextState.transform, true);
                }

                if (m_PreviousState == null)
                {
                    m_PreviousState = this.gameObject;
                }

                LevelUtility.HideFromMiniMap(m_PreviousState);
            }
        }
    }
}
