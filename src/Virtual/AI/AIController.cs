using Serialized;
using UnityEngine;

namespace Virtual.AI
{
    /// <summary>
    /// An AI character's jobs, run at once on entering a zone, and its carry pose.
    /// </summary>
    public class AIController : JobController
    {
        public void Carry(int pose)
        {
            GetComponent<Animator>().SetInteger("carry", pose);
        }

        /// <summary>
        /// Ends the carry pose; the in-hand items stay shown only when keepItems is set.
        /// </summary>
        public void UnCarry(bool keepItems)
        {
            GetComponent<Animator>().SetInteger("carry", 0);
            foreach (GameObject item in m_InHandItems)
            {
                item.SetActive(keepItems && item.activeSelf);
            }
        }

        protected override void OnPickUp(LevelBehaviours level, GameObject item) { level.AIPickUpAction(item); }
        protected override void OnPlace(LevelBehaviours level, GameObject item) { level.AIItemPlaceAction(item); }
        protected override void OnDrop(LevelBehaviours level, GameObject item) { level.AIUncarryAction(item); }
        protected override void OnStateChange(LevelBehaviours level, GameObject item) { level.AIItemStatechangeAction(item); }
        protected override void OnAnimation(LevelBehaviours level, Vector3 position, Quaternion rotation) { level.AIPerformAnimationAction(gameObject, position, rotation); }
    }
}
