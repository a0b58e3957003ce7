/*
 * A trigger volume that gives a job to a character when the character walks into it, and withdraws
 * the job's button when the character leaves. When a collider whose tag is in Tags enters, jobtype
 * picks which method to call and AI picks whether that goes to the PlayerController or the
 * AIController on the entering object. A player gets the pickup button shown so it can start the
 * job itself, while an AI has Execute called at once. The entering object is kept in character so
 * UpdateNextState can later pass nextState to it. OnTriggerExit hides the button and clears
 * character.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Virtual.AI;

public class PickItem : MonoBehaviour
{

    /// <summary>
    /// Job kinds handled by OnTriggerEnter. The two IK kinds only have player branches, so with AI
    /// set they do nothing but record character.
    /// </summary>
    public enum JOBTYPE
    {
        PICKUP_ITEM = 0,
        PLACE_ITEM = 1,
        IK_PICKUP_ITEM=2,
        IK_PLACE_ITEM=3,
        DROP_ITEM=4,
        THROW_PARTICLES=5,
        SWITCH_ITEM_STATE=6,   
        PLAY_ANIMATION=7,    
    }

    /// <summary>
    /// The object the controller is told to pick up, place, drop or switch. PLAY_ANIMATION and
    /// THROW_PARTICLES do not pass it.
    /// </summary>
    public GameObject item;
    /// <summary>
    /// Passed to every controller job call except PlayAnimation.
    /// </summary>
    public GameObject m_Particles;
    /// <summary>
    /// Checked with Unity's object truth test, so a null or destroyed object skips every NextState
    /// call.
    /// </summary>
    public GameObject nextState;
    /// <summary>
    /// Shown by player jobs on enter and hidden on any matching exit, including exits on AI
    /// triggers. Every player branch uses it, so it must be assigned.
    /// </summary>
    public Button pickup;
    /// <summary>
    /// Compared with the entering collider's tag. An empty array makes the trigger ignore
    /// everything. A tag listed twice makes the whole job run twice for a single enter.
    /// </summary>
    public string[] Tags;

    

    public JOBTYPE jobtype;

    [Header("If Job Requires Next State")]
    public bool isNextState = true;
    [Header("Play Other Animation with carry")]
    public bool m_PlayOtherAnim = true;
    [Range(1, 3)]
    public int m_Animation = 1;
    /// <summary>
    /// Sent as the first argument of NeedCarry, with m_CarryAnimations as the third.
    /// </summary>
    public bool m_CarryAnimation;
    
    [Range(1, 2)]
    public int m_CarryAnimations = 1;
    /// <summary>
    /// Read only by PICKUP_ITEM and IK_PICKUP_ITEM, which then send child 0's position to
    /// PlayerPosition.
    /// </summary>
    public bool requirePosition;

    /// <summary>
    /// Chooses between PlayerController and AIController. The chosen component must be on the
    /// entering object.
    /// </summary>
    public bool AI;

    [Header("if IK_PICKUP_ITEM Selected Then assign Hand Pair number from UseIK Script.")]
    public int pair;
    /// <summary>
    /// Last matching object that entered, kept for UpdateNextState and cleared on exit.
    /// </summary>
    private GameObject character;

    /// <summary>
    /// Runs the configured job for each tag match. Every job except SWITCH_ITEM_STATE and
    /// IK_PICKUP_ITEM without requirePosition reads this object's first child as a target pose.
    /// With no child, GetChild throws before any controller call in those branches.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        for (int a = 0; a < Tags.Length; a++)
        {

            if (other.gameObject.CompareTag(Tags[a]))
            {

                // Stored before the dispatch, so UpdateNextState can reach this character after
                // the enter has finished.
                character = other.gameObject;


                // Carry settings go to the controller first through NeedCarry, then the item,
                // animation and particles through ItemToPickUp.
                if (jobtype.Equals(JOBTYPE.PICKUP_ITEM))
                {
                    if (!AI)
                    {

                        other.gameObject.GetComponent<PlayerController>().NeedCarry(m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
                        other.gameObject.GetComponent<PlayerController>().ItemToPickUp(item, m_Animation, m_Particles);

                        if (nextState)
                        {
                            other.gameObject.GetComponent<PlayerController>().NextState(nextState, gameObject);
                        }
                        if (requirePosition)
                        {
                            Vector3 position = gameObject.transform.GetChild(0).gameObject.transform.position;
                            other.gameObject.GetComponent<PlayerController>().PlayerPosition(position);
                        }

                        // The button is shown only after the controller has all the job data, so
                        // pressing it acts on the state set above.
                        pickup.gameObject.SetActive(true);
                    }
                    else
                    {
                        // The AI path does the same setup as the player path but shows no button.
                        other.gameObject.GetComponent<AIController>().NeedCarry(m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
                        other.gameObject.GetComponent<AIController>().ItemToPickUp(item, m_Animation, m_Particles);
                        if (nextState)
                        {
                            other.gameObject.GetComponent<AIController>().NextState(nextState, gameObject);
                        }
                        if (requirePosition)
                        {
                            Vector3 position = gameObject.transform.GetChild(0).gameObject.transform.position;
                            other.gameObject.GetComponent<AIController>().PlayerPosition(position);
                        }
                        // Execute comes after every setter so the AI starts with the item, next
                        // state and position already set.
                        other.gameObject.GetComponent<AIController>().Execute();

                    }


                }
                else if (jobtype.Equals(JOBTYPE.PLACE_ITEM))
                {
                    if (!AI)
                    {
                        // Child 0's position and rotation give the pose where the item is placed.
                        Vector3 PlacePosition = gameObject.transform.GetChild(0).gameObject.transform.position;
                        Quaternion rotation = gameObject.transform.GetChild(0).gameObject.transform.rotation;
                        other.gameObject.GetComponent<PlayerController>().NeedCarry(m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
                        other.gameObject.GetComponent<PlayerController>().PlaceItem(item, PlacePosition, m_Animation, rotation, m_Particles);

                        if (nextState)
                        {
                            other.gameObject.GetComponent<PlayerController>().NextState(nextState, gameObject);
                        }
                        pickup.gameObject.SetActive(true);

                    }
                    else
                    {
                       


                        Vector3 PlacePosition = gameObject.transform.GetChild(0).gameObject.transform.position;
                        Quaternion rotation = gameObject.transform.GetChild(0).gameObject.transform.rotation;
                        other.gameObject.GetComponent<AIController>().NeedCarry(m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
                        other.gameObject.GetComponent<AIController>().PlaceItem(item, PlacePosition, m_Animation, rotation, m_Particles);
                        if (nextState)
                        {
                            other.gameObject.GetComponent<AIController>().NextState(nextState, gameObject);
                        }
                        other.gameObject.GetComponent<AIController>().Execute();
                    }
                }
                else if (jobtype.Equals(JOBTYPE.DROP_ITEM))
                {
                    if (!AI)
                    {
                        // DROP_ITEM takes the same child pose as PLACE_ITEM but calls DropItem
                        // instead.
                        Vector3 dropPosition = gameObject.transform.GetChild(0).gameObject.transform.position;
                        Quaternion rotation = gameObject.transform.GetChild(0).gameObject.transform.rotation;
                        other.gameObject.GetComponent<PlayerController>().NeedCarry(m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
                        other.gameObject.GetComponent<PlayerController>().DropItem(item, dropPosition, m_Animation, rotation, m_Particles);
                        if (nextState)
                        {
                            other.gameObject.GetComponent<PlayerController>().NextState(nextState, gameObject);
                        }
                        pickup.gameObject.SetActive(true);
                    }
                    else
                    {
                        Vector3 dropPosition = gameObject.transform.GetChild(0).gameObject.transform.position;
                        Quaternion rotation = gameObject.transform.GetChild(0).gameObject.transform.rotation;
                        other.gameObject.GetComponent<AIController>().NeedCarry(m_CarryAnimation, m_PlayOtherAnim, m_CarryAnimations);
                        other.gameObject.GetComponent<AIController>().DropItem(item, dropPosition, m_Animation, rotation, m_Particles);
                        if (nextState)
                        {
                            other.gameObject.GetComponent<AIController>().NextState(nextState, gameObject);
                        }
                        other.gameObject.GetComponent<AIController>().Execute();
                    }
                }
                else if (jobtype.Equals(JOBTYPE.THROW_PARTICLES))
                {
                    if (!AI)
                    {

                        // This trigger object itself is passed along with child 0's position as
                        // the throw target.
                        Vector3 targetPosition = gameObject.transform.GetChild(0).gameObject.transform.position;
                        other.gameObject.GetComponent<PlayerController>().ThrowParticles(gameObject, targetPosition, m_Animation, m_Particles);
                        if (nextState)
                        {
                            other.gameObject.GetComponent<PlayerController>().NextState(nextState, gameObject);
                        }
                        pickup.gameObject.SetActive(true);

                    }
                    else
                    {
                        Vector3 targetPosition = gameObject.transform.GetChild(0).gameObject.transform.position;
                        other.gameObject.GetComponent<AIController>().ThrowParticles(gameObject, targetPosition, m_Animation, m_Particles);
                        if (nextState)
                        {
                            other.gameObject.GetComponent<AIController>().NextState(nextState, gameObject);
                        }
                        other.gameObject.GetComponent<AIController>().Execute();

                    }


                }
                else if (jobtype.Equals(JOBTYPE.SWITCH_ITEM_STATE))
                {
                    if (!AI)
                    {
                        // Needs no carry settings and no pose, only the item, animation and
                        // particles.
                        other.gameObject.GetComponent<PlayerController>().ItemStateChange(item, m_Animation, m_Particles);
                        if (nextState)
                        {
                            other.gameObject.GetComponent<PlayerController>().NextState(nextState, gameObject);
                        }
                        pickup.gameObject.SetActive(true);
                    }
                    else
                    {
                        other.gameObject.GetComponent<AIController>().ItemStateChange(item, m_Animation, m_Particles);
                        if (nextState)
                        {
                            other.gameObject.GetComponent<AIController>().NextState(nextState, gameObject);
                        }
                        other.gameObject.GetComponent<AIController>().Execute();

                    }
                }
                else if (jobtype.Equals(JOBTYPE.PLAY_ANIMATION))
                {
                    if (!AI)
                    {
                        // Only child 0's pose is passed. In the player branch the button is shown
                        // before NextState, unlike the other jobs, where it is shown after.
                        Vector3 position = gameObject.transform.GetChild(0).gameObject.transform.position;
                        Quaternion rotation = gameObject.transform.GetChild(0).gameObject.transform.rotation;
                        other.gameObject.GetComponent<PlayerController>().PlayAnimation(position, rotation);
                        pickup.gameObject.SetActive(true);
                        if (nextState)
                        {
                            other.gameObject.GetComponent<PlayerController>().NextState(nextState, gameObject);
                        }

                    }
                    else
                    {
                        Vector3 position = gameObject.transform.GetChild(0).gameObject.transform.position;
                        Quaternion rotation = gameObject.transform.GetChild(0).gameObject.transform.rotation;
                        other.gameObject.GetComponent<AIController>().PlayAnimation(position, rotation);
                        if (nextState)
                        {
                            other.gameObject.GetComponent<AIController>().NextState(nextState, gameObject);
                        }
                        other.gameObject.GetComponent<AIController>().Execute();
                    }

                }
                else if (jobtype.Equals(JOBTYPE.IK_PICKUP_ITEM))
                {

                    // Uses pair in place of m_Animation, and does not call NeedCarry.
                    if (!AI)
                    {
                        other.gameObject.GetComponent<PlayerController>().IK_ItemToPickUp(item, pair, m_Particles);
                        if (nextState)
                        {
                            other.gameObject.GetComponent<PlayerController>().NextState(nextState, gameObject);
                        }
                        if (requirePosition)
                        {
                            Vector3 position = gameObject.transform.GetChild(0).gameObject.transform.position;
                            other.gameObject.GetComponent<PlayerController>().PlayerPosition(position);
                        }

                        pickup.gameObject.SetActive(true);
                    }

                }
                else if (jobtype.Equals(JOBTYPE.IK_PLACE_ITEM))
                {
                    if (!AI)
                    {
                        // The place pose again comes from child 0, and no animation index is
                        // passed.
                        Vector3 PlacePosition = gameObject.transform.GetChild(0).gameObject.transform.position;
                        Quaternion rotation = gameObject.transform.GetChild(0).gameObject.transform.rotation;
                        other.gameObject.GetComponent<PlayerController>().IK_PlaceItem(item, PlacePosition, rotation,  m_Particles);
                        if (nextState)
                        {
                            other.gameObject.GetComponent<PlayerController>().NextState(nextState, gameObject);
                        }
                        pickup.gameObject.SetActive(true);

                    }

                }







            }

        }
    }

    /// <summary>
    /// Sends nextState to the stored character's PlayerController outside a trigger event. Nothing
    /// happens when nextState is unset, and an error is logged if no matching object is inside the
    /// trigger.
    /// </summary>
    public void UpdateNextState()
    {
        if (nextState)
        {

            if (character != null)
            {
                // Always looks up PlayerController, whatever AI is set to.
                character.GetComponent<PlayerController>().NextState(nextState, gameObject);
            }
            else
            {
                Debug.LogError("Character is null");
            }

        }
    }

    /// <summary>
    /// Undoes the enter for any object whose tag is in Tags. It matches on tag only, so any tagged
    /// object leaving clears the button and character, even while another character is still
    /// inside.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        for (int a = 0; a < Tags.Length; a++)
        {

            if (other.gameObject.CompareTag(Tags[a]))
            {
                // Hidden for AI triggers too, where the enter never showed it.
                pickup.gameObject.SetActive(false);
                // After this, UpdateNextState logs an error until another matching object enters.
                character = null;
            }

        }
    }
}
