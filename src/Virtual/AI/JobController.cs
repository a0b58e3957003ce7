using Serialized;
using UnityEngine;
using Utility;

namespace Virtual.AI
{
    /// <summary>
    /// The one job a PickItem zone hands a character, kept until Execute runs it. The player and
    /// the AI differ only in the level callbacks that follow each job.
    /// </summary>
    public abstract class JobController : MonoBehaviour
    {
        public GameObject[] m_InHandItems;
        [HideInInspector]
        public bool UpdateNext = false;

        /// <summary>
        /// Only one job is kept; any setter replaces the job before it.
        /// </summary>
        PickItem.JOBTYPE m_Job;
        bool m_HasJob = false;
        GameObject m_Item;
        GameObject m_Particles;
        int m_Animation;
        int m_Pair;
        Vector3 m_Point;
        Quaternion m_Rotation;
        Vector3? m_StandPoint;
        bool m_Carry;
        bool m_PlayOther = true;
        int m_CarryAnimation;
        GameObject m_NextState;
        GameObject m_NextZone;

        /// <summary>
        /// Not reset by SetJob, so carry settings last across jobs until called again.
        /// </summary>
        public void NeedCarry(bool carry, bool playOther, int carryAnimation)
        {
            m_Carry = carry;
            m_PlayOther = playOther;
            m_CarryAnimation = carryAnimation;
        }

        /// <summary>
        /// Must be called after the job setter, since SetJob clears the stand point.
        /// </summary>
        public void PlayerPosition(Vector3 position)
        {
            m_StandPoint = position;
        }

        public void ItemToPickUp(GameObject item, int animation, GameObject particles)
        {
            SetJob(PickItem.JOBTYPE.PICKUP_ITEM, item, animation, particles, Vector3.zero, Quaternion.identity);
        }

        public void IK_ItemToPickUp(GameObject item, int pair, GameObject particles)
        {
            SetJob(PickItem.JOBTYPE.IK_PICKUP_ITEM, item, 0, particles, Vector3.zero, Quaternion.identity);
            // Set after SetJob, which leaves m_Pair as it was.
            m_Pair = pair;
        }

        public void PlaceItem(GameObject item, Vector3 position, int animation, Quaternion rotation, GameObject particles)
        {
            SetJob(PickItem.JOBTYPE.PLACE_ITEM, item, animation, particles, position, rotation);
        }

        public void IK_PlaceItem(GameObject item, Vector3 position, Quaternion rotation, GameObject particles)
        {
            SetJob(PickItem.JOBTYPE.IK_PLACE_ITEM, item, 0, particles, position, rotation);
        }

        public void DropItem(GameObject item, Vector3 position, int animation, Quaternion rotation, GameObject particles)
        {
            SetJob(PickItem.JOBTYPE.DROP_ITEM, item, animation, particles, position, rotation);
        }

        public void ThrowParticles(GameObject target, Vector3 position, int animation, GameObject particles)
        {
            SetJob(PickItem.JOBTYPE.THROW_PARTICLES, target, animation, particles, position, Quaternion.identity);
        }

        public void ItemStateChange(GameObject item, int animation, GameObject particles)
        {
            SetJob(PickItem.JOBTYPE.SWITCH_ITEM_STATE, item, animation, particles, Vector3.zero, Quaternion.identity);
        }

        public void PlayAnimation(Vector3 position, Quaternion rotation)
        {
            // Passes the current m_Animation, so the animation number is the one from the last job
            // set.
            SetJob(PickItem.JOBTYPE.PLAY_ANIMATION, null, m_Animation, null, position, rotation);
        }

        void SetJob(PickItem.JOBTYPE job, GameObject item, int animation, GameObject particles, Vector3 point, Quaternion rotation)
        {
            m_Job = job;
            m_HasJob = true;
            m_Item = item;
            m_Animation = animation;
            m_Particles = particles;
            m_Point = point;
            m_Rotation = rotation;
            m_StandPoint = null;
        }

        /// <summary>
        /// Keeps the next objective until checkNextState shows it.
        /// </summary>
        public void NextState(GameObject next, GameObject zone)
        {
            m_NextState = next;
            m_NextZone = zone;
            // Clearing UpdateNext lets checkNextState show this objective.
            UpdateNext = false;
        }

        /// <summary>
        /// Shows a kept objective once: active, on the minimap in place of its zone, with the
        /// player's arrow on it.
        /// </summary>
        public void checkNextState()
        {
            // Runs once for each NextState call; UpdateNext blocks repeats.
            if (m_NextState != null && !UpdateNext)
            {
                m_NextState.SetActive(true);
                LevelUtility.ShowOnMiniMap(m_NextState);
                LevelUtility.HideFromMiniMap(m_NextZone);
                CharacterUtil.PlayerArrowToLook(m_NextState.transform, true);
                UpdateNext = true;
            }
        }

        /// <summary>
        /// Runs the kept job: the character goes to its stand point, plays the job's animation,
        /// turns off the zone's particles, does the job and tells the level.
        /// </summary>
        public void Execute()
        {
            if (!m_HasJob)
            {
                return;
            }
            // Cleared before the job runs, so a job set by a level callback is kept for the next
            // Execute.
            m_HasJob = false;
            Animator animator = GetComponent<Animator>();
            if (m_StandPoint.HasValue)
            {
                transform.position = m_StandPoint.Value;
            }
            // A carry job with playOther false skips the action animation.
            if (!m_Carry || m_PlayOther)
            {
                animator.SetInteger("action", m_Animation);
                animator.SetTrigger("act");
            }
            if (m_Particles != null)
            {
                m_Particles.SetActive(false);
            }
            // Needs LevelManager.instance set before any job runs.
            LevelBehaviours level = Managers.LevelManager.instance.lbehaviours;
            switch (m_Job)
            {
                case PickItem.JOBTYPE.IK_PICKUP_ITEM:
                    GetComponent<UseIK>().enabled = true;
                    GetComponent<UseIK>().SetPair(m_Pair);
                    // An IK pick-up turns IK on and then does a plain pick-up.
                    goto case PickItem.JOBTYPE.PICKUP_ITEM;
                case PickItem.JOBTYPE.PICKUP_ITEM:
                    m_Item.transform.SetParent(transform);
                    // Held 1 unit up and 0.4 ahead, in the character's local space.
                    m_Item.transform.localPosition = new Vector3(0, 1, 0.4f);
                    // A pick-up without carry sets the carry animation to 0.
                    animator.SetInteger("carry", m_Carry ? m_CarryAnimation : 0);
                    OnPickUp(level, m_Item);
                    break;
                case PickItem.JOBTYPE.PLACE_ITEM:
                case PickItem.JOBTYPE.IK_PLACE_ITEM:
                    PutDown(animator);
                    OnPlace(level, m_Item);
                    break;
                case PickItem.JOBTYPE.DROP_ITEM:
                    PutDown(animator);
                    OnDrop(level, m_Item);
                    break;
                case PickItem.JOBTYPE.THROW_PARTICLES:
                    // The zone's particles were just turned off above, so the copy is made active
                    // itself.
                    Instantiate(m_Particles, m_Point, Quaternion.identity).SetActive(true);
                    break;
                case PickItem.JOBTYPE.SWITCH_ITEM_STATE:
                    m_Item.SetActive(!m_Item.activeSelf);
                    OnStateChange(level, m_Item);
                    break;
                case PickItem.JOBTYPE.PLAY_ANIMATION:
                    transform.SetPositionAndRotation(m_Point, m_Rotation);
                    OnAnimation(level, m_Point, m_Rotation);
                    break;
            }
            // Runs after every job; with no kept objective it does nothing.
            checkNextState();
        }

        void PutDown(Animator animator)
        {
            m_Item.transform.SetParent(null);
            m_Item.transform.SetPositionAndRotation(m_Point, m_Rotation);
            animator.SetInteger("carry", 0);
            // Characters without a UseIK skip this.
            if (GetComponent<UseIK>() != null)
            {
                GetComponent<UseIK>().enabled = false;
            }
        }

        protected abstract void OnPickUp(LevelBehaviours level, GameObject item);
        protected abstract void OnPlace(LevelBehaviours level, GameObject item);
        protected abstract void OnDrop(LevelBehaviours level, GameObject item);
        protected abstract void OnStateChange(LevelBehaviours level, GameObject item);
        protected abstract void OnAnimation(LevelBehaviours level, Vector3 position, Quaternion rotation);
    }
}
