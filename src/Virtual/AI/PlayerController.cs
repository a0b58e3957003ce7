using Serialized;
using UnityEngine;

namespace Virtual.AI
{
    /// <summary>
    /// The player's jobs: the zone's pickup button runs the kept job through Execute.
    /// </summary>
    public class PlayerController : JobController
    {
        protected override void OnPickUp(LevelBehaviours level, GameObject item) { level.PickUpAction(item); }
        protected override void OnPlace(LevelBehaviours level, GameObject item) { level.ItemPlaceAction(item); }
        protected override void OnDrop(LevelBehaviours level, GameObject item) { level.UncarryAction(item); }
        protected override void OnStateChange(LevelBehaviours level, GameObject item) { level.ItemStatechangeAction(item); }
        protected override void OnAnimation(LevelBehaviours level, Vector3 position, Quaternion rotation) { level.PerformAnimationAction(); }
    }
}
