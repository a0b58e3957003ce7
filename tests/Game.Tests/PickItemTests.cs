/*
 * Drives PickItem zones through each job type. Each test builds a trigger zone in code, enters it
 * with a character through Play.Enter and presses the pickup button. It then advances frames with
 * Program.Run and asserts on positions, parents, active flags, animator parameters and the level
 * manager's end flag. Every test starts a fresh level with Play.Level, so the level number decides
 * which level-specific result a job is expected to produce. Effects that come after a delay are
 * checked only after frames have been run past it.
 */
using Example;
using Serialized;
using UnityEngine;
using UnityEngine.AI;
using Utility;
using Virtual.AI;
using Xunit;

namespace Game.Tests
{
    public class PickItemTests
    {
        /// <summary>
        /// Builds a trigger collider with one child point and a PickItem on it. The child sits at
        /// (3, 0, 7) with a 90 degree yaw, and later assertions compare moved players and items
        /// against exactly that position and rotation. The ai flag both sets PickItem.AI and picks
        /// the single accepted tag, "AI" or "Player", so it decides which characters the zone
        /// answers to. The pickup button comes from the scene, and a fresh Particles object is
        /// attached so tests can see it hidden or cloned.
        /// </summary>
        static PickItem Zone(Scene scene, PickItem.JOBTYPE job, GameObject item, bool ai = false)
        {
            GameObject zone = new GameObject("Zone");
            zone.AddComponent<BoxCollider>().isTrigger = true;
            GameObject point = new GameObject("Point");
            point.transform.SetParent(zone.transform);
            point.transform.SetPositionAndRotation(new Vector3(3, 0, 7), Quaternion.Euler(0, 90, 0));
            PickItem pick = zone.AddComponent<PickItem>();
            pick.jobtype = job;
            pick.item = item;
            pick.AI = ai;
            pick.Tags = new[] { ai ? "AI" : "Player" };
            pick.pickup = scene.PickupButton;
            pick.m_Particles = new GameObject("Particles");
            return pick;
        }

        [Fact]
        public void PlayerPicksUpAndTheNextStateShowsOnce()
        {
            Scene scene = Play.Level(8);
            GameObject tab = new GameObject("Tab");
            PickItem zone = Zone(scene, PickItem.JOBTYPE.PICKUP_ITEM, tab);
            // requirePosition makes the press move the player onto the zone's point, which is why
            // the player is expected at (3, 0, 7) afterwards.
            zone.requirePosition = true;
            zone.nextState = new GameObject("Shelf");
            zone.nextState.AddComponent<MapMarker>().m_Icon = new GameObject("Icon");
            // The next state starts hidden, so the assertions after the press show that the pickup
            // is what switches it and its marker on.
            zone.nextState.SetActive(false);
            // Entering only shows the pickup button; the item is not touched until the button is
            // pressed.
            Play.Enter(zone.gameObject, scene.Player);
            Assert.True(scene.PickupButton.gameObject.activeSelf);

            // One press does the whole pickup: it moves the player, parents the tab to the player,
            // hides the particles, activates the next state and points the player's arrow at it.
            scene.PickupButton.onClick.Invoke();
            Assert.Equal(new Vector3(3, 0, 7), scene.Player.transform.position);
            Assert.Same(scene.Player.transform, tab.transform.parent);
            Assert.False(zone.m_Particles.activeSelf);
            Assert.True(zone.nextState.activeSelf && zone.nextState.GetComponent<MapMarker>().isActive);
            Assert.Same(zone.nextState.transform, scene.Player.transform.Find("Arrow").GetComponent<Pointer>().point);
            Assert.True(scene.Player.GetComponent<PlayerController>().UpdateNext);
            // The level end and the marker icon are checked only after 2.1 seconds of frames, so
            // both are applied after a delay rather than on the press.
            Program.Run(2.1f);
            Assert.True(scene.Manager.islevelEnded);
            Assert.True(zone.nextState.GetComponent<MapMarker>().m_Icon.activeSelf);

            // Leaving the zone hides the pickup button again.
            Play.Exit(zone.gameObject, scene.Player);
            Assert.False(scene.PickupButton.gameObject.activeSelf);
        }

        [Fact]
        public void IKPickUpStopsTheBabyInLevelThree()
        {
            Scene scene = Play.Level(3);
            GameObject baby = scene.Manager.lbehaviours.m_Baby;
            // Patrolling is switched on first so the assertion below can show that the pickup
            // clears it.
            baby.GetComponent<HumanAIMovement>().isPetrolling = true;
            PickItem zone = Zone(scene, PickItem.JOBTYPE.IK_PICKUP_ITEM, baby);
            Play.Enter(zone.gameObject, scene.Player);
            // For IK_PICKUP_ITEM the item is the baby itself. The baby's NavMeshAgent and
            // patrolling are expected off, and the player's UseIK enabled with its first left-hand
            // target as the left hand position.
            scene.PickupButton.onClick.Invoke();

            Assert.False(baby.GetComponent<NavMeshAgent>().enabled);
            Assert.False(baby.GetComponent<HumanAIMovement>().isPetrolling);
            UseIK ik = scene.Player.GetComponent<UseIK>();
            Assert.True(ik.enabled);
            Assert.Same(ik.m_LeftHandTargets[0], ik.m_LeftHPosition);
        }

        [Fact]
        public void PlacingTheBottleFeedsTheBabyAndEndsLevelSix()
        {
            Scene scene = Play.Level(6);
            GameObject bottle = new GameObject("bottle");
            PickItem zone = Zone(scene, PickItem.JOBTYPE.IK_PLACE_ITEM, bottle);
            Play.Enter(zone.gameObject, scene.Player);
            // IK_PLACE_ITEM puts the bottle on the zone's point and copies the point's rotation,
            // the 90 degree yaw set by Zone.
            scene.PickupButton.onClick.Invoke();

            Assert.Equal(new Vector3(3, 0, 7), bottle.transform.position);
            Assert.Equal(zone.transform.GetChild(0).rotation, bottle.transform.rotation);
            GameObject baby = scene.Manager.lbehaviours.m_Baby;
            // After the placement the baby's first in-hand item is expected active and the baby's
            // own UseIK enabled.
            GameObject held = baby.GetComponent<AIController>().m_InHandItems[0];
            Assert.True(held.activeSelf && baby.GetComponent<UseIK>().enabled);
            Program.Run(2.1f);
            Assert.False(scene.Manager.islevelEnded);
            // The level has not ended after 2.1 seconds but has after 2 more, so the end comes
            // more than 2.1 and at most 4.1 seconds after the press.
            Program.Run(2f);
            Assert.True(scene.Manager.islevelEnded);
        }

        [Fact]
        public void DroppingAtStepSevenEndsLevelFour()
        {
            Scene scene = Play.Level(4);
            GameObject plate = new GameObject("Plate");
            plate.transform.SetParent(scene.Player.transform);
            // The plate starts as the player's child with carry set to 1, which lets the
            // assertions show the drop undoing both.
            scene.Player.GetComponent<Animator>().SetInteger("carry", 1);
            PickItem zone = Zone(scene, PickItem.JOBTYPE.DROP_ITEM, plate);
            Play.Enter(zone.gameObject, scene.Player);
            // The drop unparents the plate, places it on the zone's point and sets carry back to
            // 0.
            scene.PickupButton.onClick.Invoke();
            Assert.Null(plate.transform.parent);
            Assert.Equal(new Vector3(3, 0, 7), plate.transform.position);
            Assert.Equal(0, scene.Player.GetComponent<Animator>().GetInteger("carry"));
            Program.Run(2.1f);
            Assert.False(scene.Manager.islevelEnded);

            // Play.Step writes the private step counter. With it at 7, a second drop in the same
            // zone ends the level where the first did not, so the end depends on that counter.
            Play.Step(scene.Manager.lbehaviours, 7);
            Play.Enter(zone.gameObject, scene.Player);
            scene.PickupButton.onClick.Invoke();
            Program.Run(2.1f);
            Assert.True(scene.Manager.islevelEnded);
        }

        [Fact]
        public void SwitchingStateCraftsInLevelFour()
        {
            Scene scene = Play.Level(4);
            // The step counter is set to 4 before the zone is used.
            Play.Step(scene.Manager.lbehaviours, 4);
            GameObject food = new GameObject("Food");
            new GameObject("Raw").transform.SetParent(food.transform);
            GameObject cooked = new GameObject("Cooked");
            cooked.transform.SetParent(food.transform);
            new GameObject("Steam").transform.SetParent(cooked.transform);
            // Food has Raw and Cooked children, Cooked has a Steam child, and the whole object
            // starts inactive.
            food.SetActive(false);
            PickItem zone = Zone(scene, PickItem.JOBTYPE.SWITCH_ITEM_STATE, food);
            Play.Enter(zone.gameObject, scene.Player);
            scene.PickupButton.onClick.Invoke();
            // The first press only activates the food object.
            Assert.True(food.activeSelf);

            Play.Enter(zone.gameObject, scene.Player);
            // The second press in the same zone does the crafting: Cooked shows, craft is set, and
            // the second child of the player's fourth in-hand item turns active.
            scene.PickupButton.onClick.Invoke();
            Animator animator = scene.Player.GetComponent<Animator>();
            Assert.True(food.activeSelf && cooked.activeSelf && animator.GetBool("craft"));
            Assert.True(scene.Player.GetComponent<PlayerController>().m_InHandItems[3].transform.GetChild(1).gameObject.activeSelf);
            Program.Run(2.1f);
            // After 2.1 seconds craft is cleared and level 4's child 7 is active.
            Assert.False(animator.GetBool("craft"));
            Assert.True(LevelUtility.levelSpecificChild(4, 7).activeSelf);
        }

        [Fact]
        public void ThrowingParticlesPlaysThemAtThePoint()
        {
            Scene scene = Play.Level(4);
            // THROW_PARTICLES needs no item, so null is passed.
            PickItem zone = Zone(scene, PickItem.JOBTYPE.THROW_PARTICLES, null);
            Play.Enter(zone.gameObject, scene.Player);
            scene.PickupButton.onClick.Invoke();
            // The thrown copy is found by the name Unity gives an instantiated clone. It must sit
            // on the zone's point while the zone's own particles are hidden.
            GameObject thrown = GameObject.Find("Particles(Clone)");
            Assert.Equal(new Vector3(3, 0, 7), thrown.transform.position);
            Assert.False(zone.m_Particles.activeSelf);
        }

        [Fact]
        public void PlayAnimationBringsMissJeanInLevelTwo()
        {
            Scene scene = Play.Level(2);
            LevelBehaviours level = scene.Manager.lbehaviours;
            GameObject jean = level.m_MissJean;
            PickItem zone = Zone(scene, PickItem.JOBTYPE.PLAY_ANIMATION, null);
            Play.Enter(zone.gameObject, scene.Player);
            // In level 2 PLAY_ANIMATION moves the player onto the point and sets Miss Jean's carry
            // to 0.
            scene.PickupButton.onClick.Invoke();
            Assert.Equal(new Vector3(3, 0, 7), scene.Player.transform.position);
            Assert.Equal(0, jean.GetComponent<Animator>().GetInteger("carry"));

            // Distances are compared before and after the frames, so the test checks that she
            // walks toward the player without fixing her path.
            float before = Vector3.Distance(jean.transform.position, scene.Player.transform.position);
            Program.Run(3.1f);
            Assert.True(Vector3.Distance(jean.transform.position, scene.Player.transform.position) < before);
            Assert.Equal("Miss Jean: Look who has arrived! take your seats.", Play.TalkLine(level));
            // After her line she patrols again, seen as her distance to the first patrol point
            // shrinking over half a second.
            Assert.True(jean.GetComponent<HumanAIMovement>().isPetrolling);
            Transform patrolPoint = jean.GetComponent<HumanAIMovement>().m_PatrolPoints[0];
            before = Vector3.Distance(jean.transform.position, patrolPoint.position);
            Program.Run(0.5f);
            Assert.True(Vector3.Distance(jean.transform.position, patrolPoint.position) < before);
        }

        [Fact]
        public void PlayAnimationTellsOfTheBikeInLevelOne()
        {
            Scene scene = Play.Level(1);
            // In level one the same job shows the bike line on the talk panel within 0.2 seconds.
            Play.Enter(Zone(scene, PickItem.JOBTYPE.PLAY_ANIMATION, null).gameObject, scene.Player);
            scene.PickupButton.onClick.Invoke();
            Program.Run(0.2f);
            Assert.Equal("Take Bike and go to school!", Play.TalkLine(scene.Manager.lbehaviours));
        }

        [Fact]
        public void LevelSevenCallLeavesTheMothersDialogShown()
        {
            Scene scene = Play.Level(7);
            // 5.1 seconds of frames run first; then the talk button is pressed three times.
            Program.Run(5.1f);
            for (int i = 0; i < 3; i++)
            {
                scene.TalkButton.onClick.Invoke();
            }
            for (int i = 0; i < 3; i++)
            {
                // Each pass builds a new PLAY_ANIMATION zone, enters it and presses the button.
                Play.Enter(Zone(scene, PickItem.JOBTYPE.PLAY_ANIMATION, null).gameObject, scene.Player);
                scene.PickupButton.onClick.Invoke();
            }
            Program.Run(8.3f);
            // After 8.3 seconds the panel is expected to show the first dialog line with the talk
            // button still visible.
            Assert.Equal("Dialog 1: Hello!", Play.TalkLine(scene.Manager.lbehaviours));
            Assert.True(scene.TalkButton.gameObject.activeSelf);
        }

        [Fact]
        public void AIPlacementsMoveTheTrolleyPlacerOn()
        {
            Scene scene = Play.Level(1);
            LevelBehaviours level = scene.Manager.lbehaviours;
            Play.Enter(level.m_TrollyPlacer, scene.Player);
            // An AI-only PLACE_ITEM zone, accepting the "AI" tag, is entered below by the mother
            // instead of the player.
            PickItem zone = Zone(scene, PickItem.JOBTYPE.PLACE_ITEM, new GameObject("Milk"), true);
            // things holds the targets the trolley placer's next state is expected to step
            // through, one per placement.
            Transform[] things = level.next[0].things;

            // Each placement moves both the placer's nextState and the player's arrow one entry
            // on: the first gives things[0], the second things[1].
            Play.Enter(zone.gameObject, level.m_Mother);
            Assert.Same(things[0].gameObject, level.m_TrollyPlacer.GetComponent<PickItem>().nextState);
            Assert.Same(things[0], scene.Player.transform.Find("Arrow").GetComponent<Pointer>().point);
            Play.Enter(zone.gameObject, level.m_Mother);
            Assert.Same(things[1].gameObject, level.m_TrollyPlacer.GetComponent<PickItem>().nextState);
            Assert.Same(things[1], scene.Player.transform.Find("Arrow").GetComponent<Pointer>().point);
        }

        [Fact]
        public void AIPlayAnimationSeatsItInLevelFour()
        {
            Scene scene = Play.Level(4);
            GameObject friend = scene.Manager.lbehaviours.m_Friend;
            // With ai set, entering alone runs the job with no button press: the friend is moved
            // onto the point and its sit bool set.
            Play.Enter(Zone(scene, PickItem.JOBTYPE.PLAY_ANIMATION, null, true).gameObject, friend);
            Assert.Equal(new Vector3(3, 0, 7), friend.transform.position);
            Assert.True(friend.GetComponent<Animator>().GetBool("sit"));
        }

        [Fact]
        public void UpdateNextStateRepeatsForTheCharacterInside()
        {
            Scene scene = Play.Level(1);
            PickItem zone = Zone(scene, PickItem.JOBTYPE.PICKUP_ITEM, new GameObject("Bag"));
            zone.nextState = new GameObject("Door");
            // UpdateNextState is called once before anyone has entered, and the test expects this
            // call not to throw.
            zone.UpdateNextState();
            Play.Enter(zone.gameObject, scene.Player);
            scene.PickupButton.onClick.Invoke();
            PlayerController player = scene.Player.GetComponent<PlayerController>();
            Assert.True(player.UpdateNext);
            // After the pickup, UpdateNext is true on the player. The next UpdateNextState call
            // sets it back to false, so the call reaches the character that used the zone.
            zone.UpdateNextState();
            Assert.False(player.UpdateNext);
        }

        [Fact]
        public void WrongTagOrNoJobChangesNothing()
        {
            Scene scene = Play.Level(8);
            GameObject tab = new GameObject("Tab");
            PickItem zone = Zone(scene, PickItem.JOBTYPE.PICKUP_ITEM, tab);
            // Entering with the son leaves the button hidden, and pressing it anyway must neither
            // move the tab nor end the level.
            Play.Enter(zone.gameObject, scene.Manager.lbehaviours.m_Son);
            Assert.False(scene.PickupButton.gameObject.activeSelf);
            scene.PickupButton.onClick.Invoke();
            Program.Run(2.1f);
            Assert.Null(tab.transform.parent);
            Assert.False(scene.Manager.islevelEnded);
        }
    }
}
