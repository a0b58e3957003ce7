/*
 * Checks a level's course from start to end in whole levels. It covers the start button's setup of
 * positions, guide arrow, instructions and cameras; the countdown and its failure at zero; the
 * tag, layer and direct ways a level end is reached; and the first-launch choice between tutorial
 * and level one. Tests move the game with Program.Run and check timed outcomes on both sides of a
 * moment, such as the success delay of about two seconds. PlayerPrefs is static and kept in
 * memory, so the tutorial tests set the Tutorial key themselves after building.
 */
using CameraRelated;
using Example;
using Managers;
using Triggers;
using UnityEngine;
using Utility;
using Virtual;
using Virtual.AI;
using Xunit;

namespace Game.Tests
{
    public class LevelFlowTests
    {
        [Fact]
        public void StartButtonRunsTheCurrentLevel()
        {
            Scene scene = Play.Level(1);
            LevelManager manager = scene.Manager;
            // A tenth of a second is enough for the start button's work to be done and its pop-up
            // closed.
            Program.Run(0.1f);

            Assert.False(scene.Master.m_StartPopUp.activeSelf);
            // Child 0 of the level-one position holder is the player's spot, and child 1 is the
            // mother's.
            Transform spots = manager.m_l1PlayerPosition.transform;
            Assert.Equal(spots.GetChild(0).position, scene.Player.transform.position);
            Assert.Equal(spots.GetChild(1).position, manager.lbehaviours.m_Mother.transform.position);
            Assert.True(manager.lbehaviours.m_Son.GetComponent<Animator>().GetBool("sit"));
            Assert.True(manager.lbehaviours.m_Friend.GetComponent<AIController>().m_InHandItems[0].activeSelf);
            // The guide arrow under the player points at child 2 of the level-one specifics.
            Assert.Same(manager.m_l1Specifics.transform.GetChild(2), scene.Player.transform.Find("Arrow").GetComponent<Pointer>().point);
            Assert.True(scene.Master.m_InstructionsPanel.activeSelf);
            Assert.Equal("Take your bag, get on bike and go to school!", scene.Master.m_InstructionsText.text);
            Assert.True(manager.m_l1Specifics.activeSelf);
            Assert.Same(manager.m_l1Specifics, manager.getLevelSpecifics());
            Assert.True(manager.m_TimerPanel.activeSelf && manager.readytoGo);
            Assert.Same(scene.Player.transform, manager.m_PlayerCamera.GetComponent<VehicleCamera>().target);
        }

        [Fact]
        public void TimerCountsDownAndFailsAtZero()
        {
            Scene scene = Play.Level(2);
            LevelManager manager = scene.Manager;
            Program.Run(0.1f);
            // 4:09 is 249 whole seconds shown as minutes and two-digit seconds.
            Assert.Equal("4:09", manager.m_TimeText.text);
            // 125.8 seconds must show as 2:05, not 2:06, so fractions of a second are dropped
            // rather than rounded.
            manager.time = 125.8f;
            Program.Run(0.1f);
            Assert.Equal("2:05", manager.m_TimeText.text);

            // With 0.05 seconds left, a 0.3 second run reaches zero, which removes the joystick
            // and timer and fails the level.
            manager.time = 0.05f;
            Program.Run(0.3f);
            Assert.False(manager.m_Joystick.activeSelf);
            Assert.False(manager.m_TimerPanel.activeSelf);
            Assert.True(scene.Master.isfailed);
            Assert.True(scene.Master.m_FailPanel.activeSelf);
        }

        [Fact]
        public void LevelEndZoneLeadsToTheLevelCompletePanel()
        {
            Scene scene = Play.Level(1);
            LevelManager manager = scene.Manager;
            // A nonzero velocity is set so the later check shows success setting it to zero.
            scene.Player.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
            Play.Enter(scene.LevelEnd, scene.Player);
            // Entering the end zone freezes the player at once, while success itself comes between
            // 1.9 and 2.1 seconds later.
            Assert.Equal(RigidbodyConstraints.FreezeAll, scene.Player.GetComponent<Rigidbody>().constraints);

            Program.Run(1.9f);
            Assert.False(manager.islevelEnded);
            Program.Run(0.2f);
            Assert.Equal(Vector3.zero, scene.Player.GetComponent<Rigidbody>().velocity);
            Assert.False(scene.Player.transform.Find("Arrow").gameObject.activeSelf);
            RotateAroundObject orbit = manager.m_PlayerCamera.GetComponent<RotateAroundObject>();
            Assert.True(orbit.enabled);
            Assert.Same(scene.Player.transform, orbit.player);
            // The orbit camera sits 4.47 units from the player, compared to two decimal places.
            Assert.Equal(4.47f, Vector3.Distance(orbit.transform.position, scene.Player.transform.position), 2);
            Assert.False(manager.m_SecondaryHud.activeSelf || manager.m_Joystick.activeSelf);
            Assert.NotNull(GameObject.Find("SuccessParticles(Clone)"));
            // The game manager's music is turned down to 0.2, and the success clip is played
            // exactly once on the level manager's source.
            Assert.Equal(0.2f, manager.m_GameManager.GetComponent<AudioSource>().volume);
            Assert.Equal(new[] { manager.SuccessAudio }, manager.GetComponent<AudioSource>().played);
            Assert.False(scene.Master.m_LevelCompletePanel.activeSelf);

            // The complete panel appears only after three more seconds.
            Program.Run(3f);
            Assert.True(LevelState.levelCleared());
            Assert.True(scene.Master.m_LevelCompletePanel.activeSelf);
            // Once the level is won, the timer running out no longer fails it.
            manager.time = 0.05f;
            Program.Run(0.3f);
            Assert.False(scene.Master.isfailed || scene.Master.m_FailPanel.activeSelf);
        }

        [Fact]
        public void OtherLevelEndPathsSucceedTheSameWay()
        {
            Scene scene = Play.Level(2);
            // A second end zone that detects by layer is added under the level manager.
            GameObject zone = new GameObject("LayerEnd");
            zone.transform.SetParent(scene.Manager.transform);
            zone.AddComponent<TransistionIntoState>().detectionBase = TransistionIntoState.DetectionBase.LAYER;
            // An untagged box with a collider that enters the tag-based level end must not end the
            // level.
            GameObject untagged = new GameObject("Box");
            untagged.AddComponent<BoxCollider>();
            Play.Enter(scene.LevelEnd, untagged);
            Program.Run(2.1f);
            Assert.False(scene.Manager.islevelEnded);

            // Feet on layer 8, placed under the player, are what the layer-based ends detect, and
            // the level end is switched to layer detection too.
            GameObject feet = new GameObject("Feet");
            feet.layer = 8;
            feet.AddComponent<BoxCollider>();
            feet.transform.SetParent(scene.Player.transform);
            scene.LevelEnd.GetComponent<TriggerLevelEnd>().detectionBase = TriggerLevelEnd.DetectionBase.LAYER;
            foreach (GameObject end in new[] { zone, scene.LevelEnd })
            {
                // Constraints are reset before each entry, so each zone's own freeze is seen.
                scene.Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Play.Enter(end, feet);
                Assert.Equal(RigidbodyConstraints.FreezeAll, scene.Player.GetComponent<Rigidbody>().constraints);
            }
            Program.Run(2.1f);
            Assert.True(scene.Manager.islevelEnded);

            scene = Play.Level(4);
            // In level four the player is on the bike when success is triggered, yet the orbit
            // camera must still target the player and the bike camera must be off.
            scene.Manager.lbehaviours.m_Bike.GetComponent<TakeLeaveVehicle>().UseBike();
            LevelUtility.TriggerSuccess();
            Program.Run(2.1f);
            Assert.Same(scene.Player.transform, scene.Manager.m_PlayerCamera.GetComponent<RotateAroundObject>().player);
            Assert.False(scene.Manager.m_PlayerCamera.GetComponent<BikeCamera>().enabled);
        }

        [Fact]
        public void LevelThreeSucceedsOnceWhenTheNamesAreGone()
        {
            Scene scene = Play.Level(3);
            Program.Run(3f);
            Assert.False(scene.Manager.islevelEnded);
            // Clearing the names list lets level three succeed. Within 5.5 seconds it has, and
            // only one success clip has played, so success did not repeat.
            LevelObjectsController.Names.Clear();
            Program.Run(5.5f);
            Assert.True(LevelState.levelCleared());
            Assert.Single(scene.Manager.GetComponent<AudioSource>().played);
        }

        [Theory]
        [InlineData(-1)]
        [InlineData(0)]
        public void NewPlayerIsStoppedForTheTutorial(int tutorial)
        {
            Scene scene = Scene.Build(1);
            // Prefs are cleared after Scene.Build, so the test sets what the Tutorial key holds
            // before any game time passes.
            PlayerPrefs.DeleteAll();
            if (tutorial == 0)
            {
                PlayerPrefs.SetInt("Tutorial", 0);
            }
            // The game is paused for the tutorial between 1.9 and 2.1 seconds, with the joystick
            // and start pop-up hidden.
            Program.Run(1.9f);
            Assert.Equal(1f, Time.timeScale);
            Program.Run(0.2f);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(scene.Manager.m_Joystick.activeSelf);
            Assert.False(scene.Master.m_StartPopUp.activeSelf);
        }

        [Fact]
        public void ReturningPlayerResumesAtLevelOne()
        {
            Scene scene = Scene.Build(5);
            // The pause and hidden joystick are set by hand. Within 0.2 seconds the game undoes
            // both, places the player at the level-one start and shows the start pop-up.
            Time.timeScale = 0;
            scene.Manager.m_Joystick.SetActive(false);
            Program.Run(0.2f);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(scene.Manager.m_Joystick.activeSelf);
            Assert.Equal(scene.Manager.m_l1PlayerPosition.transform.position, scene.Player.transform.position);
            Assert.True(scene.Master.m_StartPopUp.activeSelf);
        }

        [Fact]
        public void ArrowTurnsToItsTargetUntilNotNeeded()
        {
            Scene scene = Play.Level(6);
            Transform arrow = scene.Player.transform.Find("Arrow");
            Transform bike = scene.Manager.lbehaviours.m_Bike.transform;
            // Putting the bike 3 units along -x from the arrow means the arrow should face (-1, 0,
            // 0) after a frame's update.
            bike.position = arrow.position + new Vector3(-3, 0, 0);
            Program.Run(0.1f);
            Assert.True((arrow.forward - new Vector3(-1, 0, 0)).magnitude < 0.01f);
            // Once LevelState says the arrow is not needed, the arrow is hidden.
            LevelState.ArrowNotNeeded();
            Program.Run(0.1f);
            Assert.False(arrow.gameObject.activeSelf);
        }
    }
}
