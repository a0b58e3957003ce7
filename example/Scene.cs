/*
 * Build clears the static state that outlives a scene, records the level and the Tutorial pref,
 * and hands off to Make, which creates everything through the Make helper in a fixed order. The
 * order matters: buttons exist before their listeners are added, and the camera's BikeCamera
 * exists before MakeBike assigns its bike. The bike also exists before BikeButton is wired to it,
 * and child order under the player and the specifics decides what GetChild returns. The public
 * fields expose the objects Program drives and inspects.
 */
using System.Collections.Generic;
using CameraRelated;
using Managers;
using Serialized;
using Serialized.Dialog;
using Triggers;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.UI;
using Utility;
using Virtual;
using Virtual.AI;

namespace Example
{
    /// <summary>
    /// Does what the engine does when it loads the game's scene: makes every object, character and
    /// component that LevelManager and the levels use, wires the buttons as the scene does, and
    /// sets the level and the "Tutorial" pref of a returning player.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// These fields are filled during Make and MakePlayer, so Build returns them ready; Program
        /// reads Manager, Master, Player, StartButton and LevelEnd.
        /// </summary>
        public LevelManager Manager;
        public GameManagerMaster Master;
        public GameObject Player;
        public Button StartButton;
        public Button PickupButton;
        public Button TalkButton;
        public Button TalkButton2;
        public Button BikeButton;
        public Button MobileButton;
        public Button SelfieModeButton;
        public Button TakeButton;
        public Button GalleryButton;
        public Button NextButton;
        public Button PreviousButton;
        public Button CloseGalleryButton;
        public GameObject LevelEnd;

        public static Scene Build(int level)
        {
            // Engine, LevelState and LevelObjectsController are static, so they are reset before
            // any object is made; without this a second Build in one process would start with the
            // earlier cleared flag, pointer and names.
            Engine.Reset();
            LevelState.levelUncleared();
            LevelState.makeArrowNeeded();
            LevelState.pointer = Vector3.zero;
            LevelObjectsController.Names.Clear();
            // GameManagerMaster.StartLevel reads CurrentLevel when the start button is pressed, so
            // level 4 here runs LevelFour.
            LevelState.CurrentLevel = level;
            PlayerPrefs.SetInt("Tutorial", 1);
            return new Scene().Make();
        }

        Scene Make()
        {
            GameObject hud = Make("SecondaryHud");
            Make("Controls", hud);
            GameObject joystick = Make("Joystick");
            joystick.AddComponent<EasyJoystick>();
            GameObject talkPanel = Make("TalkPanel", null, false);
            // DialogSystem.ShowLine writes each line into the Text of the panel's first child, so
            // Line must stay TalkPanel's child 0.
            Make("Line", talkPanel).AddComponent<Text>();
            TalkButton = MakeButton("TalkButton", false);
            TalkButton2 = MakeButton("TalkButton2", true);
            BikeButton = MakeButton("BikeButton", true);
            PickupButton = MakeButton("PickupButton", false);

            GameObject managerObject = Make("GameManager");
            Master = managerObject.AddComponent<GameManagerMaster>();
            Master.m_UpButton = Make("UpButton");
            Master.m_StartPopUp = Make("StartPopUp", null, false);
            // StartButton is a child of the inactive pop-up and only shows once
            // GameManagerMaster.ShowStartPopUp activates the parent.
            StartButton = Make("StartButton", Master.m_StartPopUp).AddComponent<Button>();
            Master.m_InstructionsPanel = Make("InstructionsPanel", null, false);
            Master.m_InstructionsText = Make("InstructionsText", Master.m_InstructionsPanel).AddComponent<Text>();
            Master.m_FailPanel = Make("FailPanel", null, false);
            Master.m_LevelCompletePanel = Make("LevelCompletePanel", null, false);
            PlayerSwitching switching = managerObject.AddComponent<PlayerSwitching>();
            switching.minimap = Make("Minimap").AddComponent<Camera>();
            managerObject.AddComponent<MovieMakerWithPlayerSwtiching>();
            managerObject.AddComponent<AudioSource>();
            // SoundManager.FX values are indexes into m_Clips, and CAMERA_CLICK is 1, so
            // "CameraClick" must stay second.
            managerObject.AddComponent<SoundManager>().m_Clips = new AudioClip[] { Clip("Bell"), Clip("CameraClick"), Clip("Fall") };

            GameObject managerRoot = Make("LevelManager");
            Manager = managerRoot.AddComponent<LevelManager>();
            managerRoot.AddComponent<AudioSource>();
            CutSceneManager cutScenes = managerRoot.AddComponent<CutSceneManager>();
            // PlayFromTimelines(0, 0) activates this director and plays the asset; after its
            // duration of 4 seconds it calls AfterCutSceneLogic. Only index 0 exists in either
            // array.
            cutScenes.m_Directors = new PlayableDirector[] { Make("Director", null, false).AddComponent<PlayableDirector>() };
            cutScenes.m_CutScenes = new PlayableAsset[] { new PlayableAsset { name = "CutScene", duration = 4 } };
            // LevelEnd is a trigger box 30 units along z under the LevelManager object; Program
            // moves the player onto it and sends it OnTriggerEnter.
            LevelEnd = Make("LevelEnd", managerRoot, true, new Vector3(0, 0, 30));
            LevelEnd.AddComponent<BoxCollider>().isTrigger = true;
            LevelEnd.AddComponent<TriggerLevelEnd>();

            Player = MakePlayer();
            // The player is the only playable character, so PlayerSwitching.getPlayer accepts only
            // index 0.
            switching.m_Players = new GameObject[] { Player };
            GameObject camera = Make("PlayerCamera");
            Player.GetComponent<TakeSelfie>().m_Camera = camera.AddComponent<Camera>();
            VehicleCamera follow = camera.AddComponent<VehicleCamera>();
            follow.m_Settings = new PersonSpecCamSettings { height = 2, distance = 4, angle = 0 };
            // Given MakePlayer's creation order (Arrow, Phone, LeftHandTarget, RightHandTarget,
            // Bag, Books, SelfieView), child 6 of the player is SelfieView. With one switch view,
            // CamSwitch cycles m_View 0, 1, 0: following, then standing at SelfieView, then
            // following again.
            follow.cameraSwitchView = new Transform[] { Player.transform.GetChild(6) };
            // Both start disabled. Program takes RotateAroundObject becoming enabled as the sign
            // of success, and BikeCamera must exist before MakeBike, which sets its m_Bike through
            // GetComponent.
            camera.AddComponent<RotateAroundObject>().enabled = false;
            camera.AddComponent<BikeCamera>().enabled = false;

            Manager.m_Player = Player;
            Manager.m_GameManager = managerObject;
            Manager.m_Joystick = joystick;
            Manager.m_TrollyParticles = Make("TrollyParticles");
            Manager.m_PlayerCamera = camera;
            Manager.SuccessAudio = Clip("Success");
            Manager.SuccessParticles = Make("SuccessParticles", null, true, new Vector3(0, -100, 0));
            Manager.m_SecondaryHud = hud;
            Manager.m_TimerPanel = Make("TimerPanel", null, false);
            Manager.m_TimeText = Make("TimeText", Manager.m_TimerPanel).AddComponent<Text>();
            Manager.m_FillingPanel = Make("FillingPanel");
            Manager.m_RunButton = Make("RunButton");
            Manager.m_BikeCanas = Make("BikeCanvas", null, false);
            // For each level l from 0 to 9, its player position sits at x = l*100 with five Spot
            // children two units apart. Its inactive Specifics holds twenty Objectives one unit
            // apart at z = 10, each with a Target child. For level 3 (l = 2), the spots are at x
            // 200 to 208 and the objectives at x 200 to 219; Make sets world positions, so these
            // values hold after parenting.
            GameObject[] positions = new GameObject[10];
            GameObject[] specifics = new GameObject[10];
            for (int l = 0; l < 10; l++)
            {
                positions[l] = Make("L" + (l + 1) + "PlayerPosition", null, true, new Vector3(l * 100, 0, 0));
                specifics[l] = Make("L" + (l + 1) + "Specifics", null, false, new Vector3(l * 100, 0, 0));
                for (int i = 0; i < 5; i++)
                {
                    Make("Spot" + i, positions[l], true, new Vector3(l * 100 + i * 2, 0, 0));
                }
                for (int i = 0; i < 20; i++)
                {
                    Make("Target" + i, Make("Objective" + i, specifics[l], true, new Vector3(l * 100 + i, 0, 10)));
                }
            }
            // Index l of each array goes to the fields of level l + 1.
            Manager.m_l1PlayerPosition = positions[0];
            Manager.m_l1Specifics = specifics[0];
            Manager.m_l2PlayerPosition = positions[1];
            Manager.m_l2Specifics = specifics[1];
            Manager.m_l3PlayerPosition = positions[2];
            Manager.m_l3Specifics = specifics[2];
            Manager.m_l4PlayerPosition = positions[3];
            Manager.m_l4Specifics = specifics[3];
            Manager.m_l5PlayerPosition = positions[4];
            Manager.m_l5Specifics = specifics[4];
            Manager.m_l6PlayerPosition = positions[5];
            Manager.m_l6Specifics = specifics[5];
            Manager.m_l7PlayerPosition = positions[6];
            Manager.m_l7Specifics = specifics[6];
            Manager.m_l8PlayerPosition = positions[7];
            Manager.m_l8Specifics = specifics[7];
            Manager.m_l9PlayerPosition = positions[8];
            Manager.m_l9Specifics = specifics[8];
            Manager.m_l10PlayerPosition = positions[9];
            Manager.m_l10Specifics = specifics[9];

            LevelBehaviours behaviours = Manager.lbehaviours;
            behaviours.m_Bike = MakeBike(camera);
            // Every character starts at (0, 0, 50); Petter, Rose and Timmy are made inactive, the
            // rest active.
            behaviours.m_Friend = MakeCharacter("Tina", true);
            behaviours.m_MissJean = MakeCharacter("Jean", true);
            behaviours.m_Tim = MakeCharacter("Tim", true);
            behaviours.m_MrPetter = MakeCharacter("Petter", false);
            behaviours.m_MissRose = MakeCharacter("Rose", false);
            behaviours.m_Timmy = MakeCharacter("Timmy", false);
            behaviours.m_Principal = MakeCharacter("Principal", true);
            behaviours.m_Mother = MakeCharacter("Mother", true);
            behaviours.m_Baby = MakeCharacter("Harry", true);
            behaviours.m_Baby.AddComponent<UseIK>();
            behaviours.m_Son = MakeCharacter("Thomas", true);
            behaviours.m_BabyParticles = new GameObject[] { Make("BabyParticles") };
            behaviours.m_launch = Make("Launch", null, false);
            behaviours.m_TrollyPlacer = Make("TrollyPlacer");
            Make("PlacePoint", behaviours.m_TrollyPlacer);
            PickItem trolley = behaviours.m_TrollyPlacer.AddComponent<PickItem>();
            trolley.Tags = new string[] { "Player" };
            trolley.item = Make("Groceries", behaviours.m_TrollyPlacer);
            trolley.pickup = PickupButton;
            behaviours.m_City = Make("City");
            behaviours.m_TalkPanel = talkPanel;
            behaviours.m_TalkButton = TalkButton.gameObject;
            behaviours.blackScreen = Make("BlackScreen", null, false).AddComponent<Image>();
            behaviours.dialogs = new DialogSystem[4];
            for (int i = 0; i < 4; i++)
            {
                behaviours.dialogs[i] = Make("Dialog" + i).AddComponent<DialogSystem>();
                behaviours.dialogs[i].m_Lines = new string[] { "Dialog " + i + ": Hello!", "Hi, how are you?", "Fine, let's go." };
            }
            behaviours.CutSceneInvisibles = new List<StatePreserver>();
            foreach (GameObject hidden in new GameObject[] { hud, joystick, Manager.m_TimerPanel, behaviours.m_City })
            {
                behaviours.CutSceneInvisibles.Add(new StatePreserver { item = hidden });
            }
            // Objectives are created in order, so children 12 and 13 of level 1's Specifics are
            // Objective12 and Objective13.
            behaviours.next = new List<NextItem> { new NextItem { level = 1, things = new Transform[] { specifics[0].transform.GetChild(12), specifics[0].transform.GetChild(13) } } };

            // Listeners are added last, once every target exists: BikeButton reaches the bike's
            // TakeLeaveVehicle and PickupButton the player's PlayerController, both made above.
            StartButton.onClick.AddListener(Master.StartLevel);
            TalkButton.onClick.AddListener(behaviours.TalkWrapper);
            TalkButton2.onClick.AddListener(behaviours.TalkWrapper2);
            BikeButton.onClick.AddListener(behaviours.m_Bike.GetComponent<TakeLeaveVehicle>().UseBike);
            PickupButton.onClick.AddListener(Player.GetComponent<PlayerController>().Execute);
            return this;
        }

        GameObject MakePlayer()
        {
            // Julia starts at (0, 0, -10), 40 units short of LevelEnd's z = 30; the "Player" tag
            // matches the Tags given to the trolley's PickItem.
            GameObject player = Make("Julia", null, true, new Vector3(0, 0, -10));
            player.tag = "Player";
            player.layer = LevelManager.PLAYER;
            player.AddComponent<Animator>();
            player.AddComponent<Rigidbody>();
            player.AddComponent<BoxCollider>();
            player.AddComponent<JoystickEvent>();
            // Arrow is the player's child 0; Program finds it by name, not by index.
            Make("Arrow", player, true, new Vector3(0, 2, -10)).AddComponent<Pointer>();
            GameObject phone = Make("Phone", player, false);
            Transform left = Make("LeftHandTarget", player, true, new Vector3(-0.3f, 1, -9.6f)).transform;
            Transform right = Make("RightHandTarget", player, true, new Vector3(0.3f, 1, -9.6f)).transform;
            // Slots 2 and 3 are filled after SelfieView is made, so Tab and Plate follow it as
            // children 7 and 8 while SelfieView keeps index 6 for the camera's switch view.
            // m_InHandItems still reads Bag, Books, Tab, Plate.
            GameObject[] inHand = { Make("Bag", player, false), Make("Books", player, false), null, null };
            GameObject selfieView = Make("SelfieView", player, true, new Vector3(0, 1.6f, -9));
            // Turned 180 degrees about y, SelfieView faces -z, back toward the player one unit
            // away at z = -10 and 1.6 units below it.
            selfieView.transform.rotation = Quaternion.Euler(0, 180, 0);
            inHand[2] = Make("Tab", player, false);
            inHand[3] = Make("Plate", player, false);
            Make("Empty", inHand[3]);
            Make("Target", Make("Full", inHand[3], false), false);
            player.AddComponent<PlayerController>().m_InHandItems = inHand;
            UseIK ik = player.AddComponent<UseIK>();
            // UseIK gets one pair of hand targets, 0.3 units left and right and 1 unit up, so
            // SetPair accepts only 0; the component starts disabled.
            ik.m_LeftHandTargets = new Transform[] { left };
            ik.m_RightHandTargets = new Transform[] { right };
            ik.enabled = false;

            TakeSelfie selfie = player.AddComponent<TakeSelfie>();
            selfie.Mobile = phone;
            // Sprite 0 is the off image, which the mobile button shows first.
            selfie.mobileSprites = new Sprite[] { new Sprite { name = "MobileOff" }, new Sprite { name = "MobileOn" } };
            MobileButton = MakeButton("MobileButton", true);
            MobileButton.gameObject.AddComponent<Image>().sprite = selfie.mobileSprites[0];
            selfie.useMobileBtn = MobileButton.gameObject;
            // Only the mobile button starts active; the selfie-mode, gallery and take buttons
            // start hidden.
            SelfieModeButton = MakeButton("SelfieModeButton", false);
            selfie.SelfieModeBtn = SelfieModeButton.gameObject;
            GalleryButton = MakeButton("GalleryButton", false);
            selfie.GalleryBtn = GalleryButton.gameObject;
            selfie.cameraFrame = Make("CameraFrame", null, false);
            TakeButton = MakeButton("TakeButton", false);
            selfie.takeBtn = TakeButton.gameObject;
            selfie.SelfieTaken = Make("SelfieTaken", null, false).AddComponent<RawImage>();
            // The helper trigger sits at z = -8, two units along z from the player. MakeSelfiePoze
            // records any entering collider that has an AIController, which every MakeCharacter
            // person gets.
            GameObject helper = Make("SelfieHelper", player, false, new Vector3(0, 0, -8));
            helper.AddComponent<BoxCollider>().isTrigger = true;
            selfie.makeSelfiePose = helper.AddComponent<MakeSelfiePoze>();
            selfie.Gallery = Make("Gallery", null, false);
            Make("Picture", selfie.Gallery).AddComponent<RawImage>();
            PreviousButton = Make("PreviousButton", selfie.Gallery).AddComponent<Button>();
            NextButton = Make("NextButton", selfie.Gallery).AddComponent<Button>();
            CloseGalleryButton = Make("CloseButton", selfie.Gallery).AddComponent<Button>();
            Make("EmptyGallery", selfie.Gallery, false);
            MobileButton.onClick.AddListener(selfie.UseMobile);
            SelfieModeButton.onClick.AddListener(selfie.SelfieMode);
            TakeButton.onClick.AddListener(selfie.Take);
            GalleryButton.onClick.AddListener(selfie.ShowGallery);
            NextButton.onClick.AddListener(selfie.NextPic);
            PreviousButton.onClick.AddListener(selfie.PreviousPic);
            CloseGalleryButton.onClick.AddListener(selfie.HideGallery);
            return player;
        }

        GameObject MakeCharacter(string name, bool active)
        {
            // Each character gets its own two patrol points as root objects, ten units apart at z
            // = 60, and an inactive item with LeftHold and RightHold children as its only in-hand
            // item.
            GameObject person = Make(name, null, active, new Vector3(0, 0, 50));
            person.tag = "AI";
            person.AddComponent<Animator>();
            person.AddComponent<BoxCollider>();
            person.AddComponent<NavMeshAgent>();
            HumanAIMovement movement = person.AddComponent<HumanAIMovement>();
            movement.m_PatrolPoints = new Transform[] { Make("PatrolA", null, true, new Vector3(-5, 0, 60)).transform, Make("PatrolB", null, true, new Vector3(5, 0, 60)).transform };
            GameObject item = Make(name + "Item", person, false);
            Make("LeftHold", item);
            Make("RightHold", item);
            person.AddComponent<AIController>().m_InHandItems = new GameObject[] { item };
            person.AddComponent<MapMarker>().m_Icon = Make("MapIcon", person, false);
            return person;
        }

        GameObject MakeBike(GameObject camera)
        {
            // The bike waits five units along x from the player's start line; its Seat is 0.2
            // ahead of the centre and its BackSeat 0.4 behind, both one unit up.
            GameObject bike = Make("Bike", null, true, new Vector3(5, 0, 0));
            bike.AddComponent<BoxCollider>();
            bike.AddComponent<MapMarker>().m_Icon = Make("MapIcon", bike, false);
            Make("Arrow", bike, true, new Vector3(5, 2, 0)).AddComponent<Pointer>();
            TakeLeaveVehicle vehicle = bike.AddComponent<TakeLeaveVehicle>();
            vehicle.m_Seat = Make("Seat", bike, true, new Vector3(5, 1, 0.2f)).transform;
            vehicle.m_BackSeat = Make("BackSeat", bike, true, new Vector3(5, 1, -0.4f)).transform;
            // This needs the BikeCamera already added to the camera; without it GetComponent
            // returns null here.
            camera.GetComponent<BikeCamera>().m_Bike = bike.transform;
            return bike;
        }

        Button MakeButton(string name, bool active)
        {
            return Make(name, null, active).AddComponent<Button>();
        }

        static AudioClip Clip(string name)
        {
            return new AudioClip { name = name };
        }

        /// <summary>
        /// Active state is set before parenting and position after it, so position is in world
        /// space: a child made with the default position lands at the world origin, not on its
        /// parent.
        /// </summary>
        static GameObject Make(string name, GameObject parent = null, bool active = true, Vector3 position = default(Vector3))
        {
            GameObject made = new GameObject(name);
            made.SetActive(active);
            if (parent != null)
            {
                made.transform.SetParent(parent.transform);
            }
            made.transform.position = position;
            return made;
        }
    }
}
