/*
 * Checks the trigger components TransistionIntoState, TriggerLevelEnd and TakePassenger, and the
 * bike's TakeLeaveVehicle, by building zones in code and entering them with Play.Enter. The
 * generic Zone helper gives each zone a trigger collider, a MapMarker with an icon and a child
 * point at (8, 0, 8), and positions are compared against that point. Each zone from the helper is
 * set to call the level manager, whose level-specific steps then set instructions, talk lines,
 * arrows and child objects. Program.Run advances frames where those changes appear later, and some
 * tests call Play.Level again to move on to another level.
 */
using CameraRelated;
using Example;
using Serialized;
using Triggers;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Virtual;
using Xunit;

namespace Game.Tests
{
    public class TriggerTests
    {
        /// <summary>
        /// The point sits at (8, 0, 8) with a 90 degree yaw. The zone carries its own MapMarker, so
        /// a test can check that the marker is handed on once the zone is used.
        /// </summary>
        static T Zone<T>(Scene scene) where T : Component, new()
        {
            GameObject zone = new GameObject("Zone");
            zone.AddComponent<BoxCollider>().isTrigger = true;
            zone.AddComponent<MapMarker>().m_Icon = new GameObject("Icon");
            GameObject point = new GameObject("Point");
            point.transform.SetParent(zone.transform);
            point.transform.SetPositionAndRotation(new Vector3(8, 0, 8), Quaternion.Euler(0, 90, 0));
            return zone.AddComponent<T>();
        }

        [Fact]
        public void StepZonesRunTheLevelsScriptedSteps()
        {
            Scene scene = Play.Level(1);
            LevelBehaviours level = scene.Manager.lbehaviours;
            TransistionIntoState step = Zone<TransistionIntoState>(scene);
            step.callType = TransistionIntoState.CallType.LEVEL_MANAGER;
            step.RequirePosition = true;
            GameObject feet = new GameObject("Feet");
            feet.tag = "Player";
            feet.AddComponent<BoxCollider>();
            feet.transform.SetParent(scene.Player.transform);
            // A separate Player-tagged collider parented to the player touches the zone. The
            // player itself is still expected to be frozen and moved onto the point, and the child
            // moves with it.
            Play.Enter(step.gameObject, feet);
            Assert.Equal(RigidbodyConstraints.FreezeAll, scene.Player.GetComponent<Rigidbody>().constraints);
            Assert.Equal(new Vector3(8, 0, 8), scene.Player.transform.position);
            Assert.Equal(scene.Player.transform.position, feet.transform.position);
            // Level one's step points the bike's arrow at level child 5, shows child 3 and keeps
            // child 7 hidden.
            Assert.Same(LevelUtility.levelSpecificChild(1, 5).transform, level.m_Bike.transform.Find("Arrow").GetComponent<Pointer>().point);
            Assert.True(LevelUtility.levelSpecificChild(1, 3).activeSelf);
            Assert.False(LevelUtility.levelSpecificChild(1, 7).activeSelf);
            Program.Run(0.3f);
            // The talk line is read only after 0.3 seconds of frames.
            Assert.Equal("Park Bike here, Go meet your firend, she is waiting for you.", Play.TalkLine(level));

            scene = Play.Level(3);
            TriggerLevelEnd picnic = Zone<TriggerLevelEnd>(scene);
            picnic.callType = TriggerLevelEnd.CallType.LEVEL_MANAGER;
            picnic.RequirePosition = true;
            // In level three the end zone writes the car instruction at once and stores the zone's
            // point in the manager's m_PPosition. A frame later the player's arrow is hidden.
            Play.Enter(picnic.gameObject, scene.Player);
            Assert.Equal("Take Car to Picnic Point!", scene.Master.m_InstructionsText.text);
            Assert.Equal(new Vector3(8, 0, 8), scene.Manager.m_PPosition);
            Program.Run(0.1f);
            Assert.False(scene.Player.transform.Find("Arrow").gameObject.activeSelf);

            // GENERIC_2_TRIGGER ends both levels 6 and 10 after 2.1 seconds. The child check after
            // the loop is on level 10, the last one played.
            foreach (int generic2Level in new[] { 6, 10 })
            {
                scene = Play.Level(generic2Level);
                TriggerLevelEnd end = Zone<TriggerLevelEnd>(scene);
                end.callType = TriggerLevelEnd.CallType.LEVEL_MANAGER;
                end.methodCall = TriggerLevelEnd.MethodCall.GENERIC_2_TRIGGER;
                Play.Enter(end.gameObject, scene.Player);
                Program.Run(2.1f);
                Assert.True(scene.Manager.islevelEnded);
            }
            Assert.False(LevelUtility.levelSpecificChild(10, 2).activeSelf);
        }

        [Theory]
        [InlineData(TransistionIntoState.UpdateArrow.UPDATE_PLAYER_ARROW)]
        [InlineData(TransistionIntoState.UpdateArrow.UPDATE_VEHICLE_ARROW)]
        public void NextStateZoneLeadsTheArrowOn(TransistionIntoState.UpdateArrow arrow)
        {
            Scene scene = Play.Level(2);
            TransistionIntoState zone = Zone<TransistionIntoState>(scene);
            zone.callType = TransistionIntoState.CallType.LEVEL_MANAGER;
            zone.isNextState = true;
            zone.updateArrow = arrow;
            zone.GetComponent<MapMarker>().isActive = true;
            zone.m_NextState = LevelUtility.levelSpecificChild(2, 9);
            zone.m_NextState.AddComponent<MapMarker>().m_Icon = new GameObject("Icon");
            // The next state is a real level child given its own marker and hidden, so the
            // assertions show the zone activating it and moving the active marker off itself.
            zone.m_NextState.SetActive(false);
            Play.Enter(zone.gameObject, scene.Player);
            Assert.True(zone.m_NextState.activeSelf && zone.m_NextState.GetComponent<MapMarker>().isActive);
            Assert.False(zone.GetComponent<MapMarker>().isActive);
            Transform arrowObject = scene.Player.transform.Find("Arrow");
            Program.Run(0.1f);
            Vector3 toNext = zone.m_NextState.transform.position - arrowObject.position;
            // After a frame the arrow's forward is compared with the unit vector toward the next
            // state; a difference under 0.01 means the arrow faces it.
            Assert.True((arrowObject.forward - toNext * (1 / toNext.magnitude)).magnitude < 0.01f);
            // Only the player-arrow option leaves the Pointer's point set; with the vehicle option
            // it stays null.
            Assert.Equal(arrow == TransistionIntoState.UpdateArrow.UPDATE_PLAYER_ARROW, arrowObject.GetComponent<Pointer>().point != null);
        }

        [Fact]
        public void WrongObjectGetsTheZonesHint()
        {
            Scene scene = Play.Level(1);
            TriggerLevelEnd zone = Zone<TriggerLevelEnd>(scene);
            zone.callType = TriggerLevelEnd.CallType.LEVEL_MANAGER;
            // With showDoingWrongInfo on, the son's entry shows the zone's own instructionsText
            // and level one's child 7, and leaving hides the panel.
            zone.showDoingWrongInfo = true;
            zone.instructionsText = "Park the bike first";
            GameObject son = scene.Manager.lbehaviours.m_Son;
            Play.Enter(zone.gameObject, son);
            Assert.Equal("Park the bike first", scene.Master.m_InstructionsText.text);
            Assert.True(scene.Master.m_InstructionsPanel.activeSelf);
            Assert.True(LevelUtility.levelSpecificChild(1, 7).activeSelf);
            Play.Exit(zone.gameObject, son);
            Assert.False(scene.Master.m_InstructionsPanel.activeSelf);
        }

        [Fact]
        public void PlayerRidesTheBikeWithAPassenger()
        {
            Scene scene = Play.Level(6);
            LevelBehaviours level = scene.Manager.lbehaviours;
            Transform backSeat = level.m_Bike.GetComponent<TakeLeaveVehicle>().m_BackSeat;
            GameObject camera = scene.Manager.m_PlayerCamera;
            // The first bike press mounts: bike camera and canvas on, vehicle camera off, friend
            // on the back seat, player on the seat. A frame later the camera sits at the bike plus
            // (0, 2.5, -5).
            scene.BikeButton.onClick.Invoke();
            Assert.True(camera.GetComponent<BikeCamera>().enabled && scene.Manager.m_BikeCanas.activeSelf);
            Assert.False(camera.GetComponent<VehicleCamera>().enabled);
            Assert.Same(backSeat, level.m_Friend.transform.parent);
            Assert.Same(level.m_Bike.GetComponent<TakeLeaveVehicle>().m_Seat, scene.Player.transform.parent);
            Program.Run(0.1f);
            Assert.Equal(level.m_Bike.transform.position + new Vector3(0, 2.5f, -5), camera.transform.position);

            // The second press reverses this and unparents the player.
            scene.BikeButton.onClick.Invoke();
            Assert.False(camera.GetComponent<BikeCamera>().enabled || scene.Manager.m_BikeCanas.activeSelf);
            Assert.True(camera.GetComponent<VehicleCamera>().enabled);
            Assert.Null(scene.Player.transform.parent);

            scene = Play.Level(7);
            level = scene.Manager.lbehaviours;
            TransistionIntoState zone = Zone<TransistionIntoState>(scene);
            zone.callType = TransistionIntoState.CallType.LEVEL_MANAGER;
            // In level seven the same zone is entered twice: the first entry brings the bike
            // instruction, the second seats the mother.
            Play.Enter(zone.gameObject, scene.Player);
            Program.Run(0.2f);
            Assert.Equal("Take bike to Mom's place and pick her up!", Play.TalkLine(level));
            Play.Enter(zone.gameObject, scene.Player);
            Assert.True(level.m_Mother.GetComponent<Animator>().GetBool("sit"));
            // After the bike moves 20 units along Z, the mother matches the back seat both at once
            // and after a second of frames, so she moves with the seat.
            level.m_Bike.transform.position += new Vector3(0, 0, 20);
            Assert.Equal(level.m_Bike.GetComponent<TakeLeaveVehicle>().m_BackSeat.position, level.m_Mother.transform.position);
            Program.Run(1f);
            Assert.Equal(level.m_Bike.GetComponent<TakeLeaveVehicle>().m_BackSeat.position, level.m_Mother.transform.position);
        }

        [Fact]
        public void CarPicksUpThePassenger()
        {
            Scene scene = Play.Level(9);
            GameObject zone = new GameObject("PassengerZone");
            zone.AddComponent<BoxCollider>().isTrigger = true;
            TakePassenger pickup = zone.AddComponent<TakePassenger>();
            pickup.particles = new GameObject("Particles");
            pickup.helpingMale = new GameObject("Helper");
            pickup.male = new GameObject("Passenger");
            pickup.male.SetActive(false);
            pickup.endPosition = new GameObject("DropOff");
            pickup.endPosition.transform.position = new Vector3(20, 0, 40);
            pickup.endPosition.SetActive(false);
            pickup.startCanvas = new GameObject("StartCanvas");
            pickup.startCanvas.SetActive(false);
            pickup.startText = pickup.startCanvas.AddComponent<Text>();
            pickup.BlackPanel = new GameObject("BlackPanel");
            pickup.BlackPanel.SetActive(false);
            // Each object TakePassenger uses is a plain object, and those it is expected to show
            // start inactive.
            pickup.blackScreen = pickup.BlackPanel.AddComponent<Image>();

            // On foot, the player only gets the message asking for a bike or car.
            Play.Enter(zone, scene.Player);
            Assert.Equal("Come with a bike or Car", pickup.startText.text);
            Assert.True(pickup.startCanvas.activeSelf);
            GameObject car = new GameObject("Car");
            car.tag = "PlayerCar";
            car.AddComponent<BoxCollider>();
            // A collider tagged PlayerCar starts the pickup: black panel up at alpha 0, helper,
            // particles and zone hidden, passenger and drop-off shown.
            Play.Enter(zone, car);
            Assert.True(pickup.BlackPanel.activeSelf);
            Assert.Equal(0f, pickup.blackScreen.alpha);
            Assert.False(pickup.helpingMale.activeSelf || pickup.particles.activeSelf || zone.activeSelf || zone.GetComponent<BoxCollider>().enabled);
            Assert.True(pickup.male.activeSelf && pickup.endPosition.activeSelf);
            // LevelState.pointer is set to the drop-off position, (20, 0, 40).
            Assert.Equal(pickup.endPosition.transform.position, LevelState.pointer);
            Program.Run(1.9f);
            Assert.True(pickup.BlackPanel.activeSelf);
            // The panel is still up after 1.9 seconds and gone after 2.1, so it closes between
            // those two times.
            Program.Run(0.2f);
            Assert.False(pickup.BlackPanel.activeSelf);
        }
    }
}
