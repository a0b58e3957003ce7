/*
 * Sets up and runs a single play session: one LevelN method per level prepares the scene, a
 * countdown limits the time, and a success sequence ends the level. Each LevelN method picks
 * player 0 through PlayerSwitching, moves the player and the supporting characters to the child
 * transforms of that level's position object, points the guide arrow, shows the instruction text,
 * activates the level's specifics, starts the timer and then calls SetUpNewPlayer. Update runs the
 * countdown once StartTime sets readytoGo, and raises the failure flag when the time reaches zero.
 * Success waits, freezes the player, switches the camera to orbit, plays effects and finally marks
 * the level cleared. Start must run before any LevelN call, because it looks up the movie maker
 * and the game manager components those methods use.
 */
using System.Collections;
using System.Collections.Generic;
using Serialized;
using UnityEngine;
using CameraRelated;
using UnityEngine.UI;
using Virtual;
using Virtual.AI;
using Utility;

namespace Managers
{
    /// <summary>
    /// Scene-wide controller, reached through the static instance, that owns the level timer, the
    /// per-level setup and the end-of-level sequence.
    /// </summary>
    public class LevelManager : MonoBehaviour
    {
        [HideInInspector]
        public static LevelManager instance;

        [HideInInspector]
        public int m_CurrentCarCounter;
        [HideInInspector]
        public int m_totalKill = 0;
        [HideInInspector]
        public bool readytoGo = false;
        [HideInInspector]
        public bool islevelEnded = false;
        [HideInInspector]
        public bool isSpawning = false;
        [HideInInspector]
        public bool CarDestroyCounter;
        [HideInInspector]
        public bool arrowcall = false;
        [HideInInspector]
        public bool countSpecificCar = false;
        [HideInInspector]
        public bool called = false;
        [HideInInspector]
        public int tempLevel = 0;
        [HideInInspector]
        public GameObject m_Fire;
        [HideInInspector]
        public Vector3 m_PPosition;
        [HideInInspector]
        public Quaternion m_PRotation;
        [HideInInspector]
        public GameObject CLevelSpecifics;
        [HideInInspector]
        public string m_CarName = string.Empty;
        [HideInInspector]
        public const int PLAYER = 10;
        [HideInInspector]
        public Transform ManagerArrow;
        [HideInInspector]
        public float time = 250;

        [HideInInspector]
        public GameManagerMaster gameManagerMaster;

        /// <summary>
        /// Used only for SitDown calls that put characters into a seated pose during level setup.
        /// </summary>
        Virtual.HumanActions action = new Virtual.HumanActions();

        [HeaderAttribute("Level Behaviours Script")]
        public LevelBehaviours lbehaviours = new LevelBehaviours();

        /// <summary>
        /// Looked up in Start; every level method calls SetUpNewPlayer on it last, after the player
        /// has been placed.
        /// </summary>
        MovieMakerWithPlayerSwtiching moviemaker;

        #region Level Specific Gameobjects 
        /// <summary>
        /// Each level has two objects. The position object's child 0 is the player's spawn pose,
        /// and its later children are spawn poses for the other characters in an order fixed per
        /// level. The specifics object holds the level's own props and targets.
        /// </summary>
        [HeaderAttribute("Level One Items")]
        public GameObject m_l1PlayerPosition;
        public GameObject m_l1Specifics;

        [HeaderAttribute("Level Two Items")] 
        public GameObject m_l2PlayerPosition;
        public GameObject m_l2Specifics;

        [HeaderAttribute("Level Three Items")]
        public GameObject m_l3PlayerPosition;
        public GameObject m_l3Specifics;


        [HeaderAttribute("Level Four Items")]
        public GameObject m_l4PlayerPosition;
        public GameObject m_l4Specifics;

        [HeaderAttribute("Level Five Items")]
        public GameObject m_l5PlayerPosition;
        public GameObject m_l5Specifics;

        [HeaderAttribute("Level Six Items")]
        public GameObject m_l6PlayerPosition;
        public GameObject m_l6Specifics;


        [HeaderAttribute("Level Seven Items")]
        public GameObject m_l7PlayerPosition;
        public GameObject m_l7Specifics;


        [HeaderAttribute("Level Eight Items")]
        public GameObject m_l8PlayerPosition;
        public GameObject m_l8Specifics;


        [HeaderAttribute("Level Nine Items")]
        public GameObject m_l9PlayerPosition;
        public GameObject m_l9Specifics;


        [HeaderAttribute("Level Ten Items")]
        public GameObject m_l10PlayerPosition;
        public GameObject m_l10Specifics;
        #endregion

        public GameObject m_Player;
        [HeaderAttribute("Others")]
        public GameObject m_GameManager;
        public GameObject m_Joystick;
        public GameObject m_TrollyParticles;
        public GameObject m_PlayerCamera;

        public AudioClip SuccessAudio;
        public GameObject SuccessParticles;
        public GameObject m_SecondaryHud;
        public GameObject m_TimerPanel;
        public GameObject m_FillingPanel;
        public GameObject m_RunButton;
        public GameObject m_BikeCanas;

        /// <summary>
        /// Receives the countdown text as minutes, a colon and two-digit seconds.
        /// </summary>
        public Text m_TimeText;
        // Use this for initialization
        void Awake()
        {
            // Classic scene singleton: the first instance claims the static slot.
            if (instance == null)
            {
                instance = this;
            }
            else if (instance != this)
            {
                // DestroyObject on this removes only this component; the duplicate's GameObject
                // and its other components stay in the scene.
                DestroyObject(this);
            }
        }

        void Start()
        {
            // Both components come from m_GameManager, which must be assigned in the inspector, or
            // this throws and moviemaker stays null for every level method.
            gameManagerMaster = this.m_GameManager.GetComponent<GameManagerMaster>();

            // The cut scene manager is expected on this same GameObject.
            lbehaviours.cutSceneManager = this.gameObject.GetComponent<CutSceneManager>();
            moviemaker = m_GameManager.GetComponent<MovieMakerWithPlayerSwtiching>();
        }
        void Update()
        {
            // The countdown runs only while readytoGo is set and time is left. Time.deltaTime is
            // scaled, so it stops whenever Time.timeScale is 0, for example during Tutorial.
            if (readytoGo && time > 0)
            {
                time -= Time.deltaTime;
                int min = Mathf.FloorToInt(time / 60);
                // Seconds are what remains after whole minutes: at time 125.7, min is 2 and sec is
                // floor(125.7 - 120) = 5, shown as "2:05".
                int sec = Mathf.FloorToInt(time - min * 60);
                m_TimeText.text = string.Format("{0:0}:{1:00}", min, sec);
            }
            else if (time <= 0)
            {
                readytoGo = false;
                failwindow();
                m_TimerPanel.SetActive(false);
            }
            // Level three is the only level whose success is detected here, and it relies on
            // LevelThree having filled LevelObjectsController.Names, so it waits until LevelThree
            // has shown the level's specifics. Each completed target has to remove its name from
            // that list.
            if (LevelState.CurrentLevel == 3 && !islevelEnded && m_l3Specifics.activeInHierarchy)
            {
                // An empty name list is the win condition for level three.
                if (LevelObjectsController.Names.Count == 0)
                {
                    Success();
                    // Success only starts a coroutine, which sets islevelEnded two seconds later.
                    // Setting the flag here stops Update from starting another success coroutine
                    // on each frame in between.
                    islevelEnded = true;
                }
            }
        }

        /// <summary>
        /// Builds the opening level: the player and three helper characters are placed from
        /// m_l1PlayerPosition's children 0 to 3, a prop is turned on, and the arrow points at child
        /// 2 of the level's specifics.
        /// </summary>
        public void LevelOne()
        {
            LevelState.makeArrowNeeded();
            // Player index 0 is chosen before m_Player is activated and moved, so the placement
            // applies to the active character.
            m_GameManager.GetComponent<PlayerSwitching>().getPlayer(0);
            m_Player.SetActive(true);
            // The final pose comes from the SetPositionAndRotation with child 0 just below, which
            // replaces this position and also sets rotation.
            m_Player.transform.position = m_l1PlayerPosition.transform.position;
            lbehaviours.m_launch.SetActive(true);

            // ---Locking Rotation on Level 1---
            m_Player.transform.SetPositionAndRotation(m_l1PlayerPosition.transform.GetChild(0).transform.position, m_l1PlayerPosition.transform.GetChild(0).transform.rotation);
            lbehaviours.m_Mother.transform.SetPositionAndRotation(m_l1PlayerPosition.transform.GetChild(1).transform.position, m_l1PlayerPosition.transform.GetChild(1).transform.rotation);     //postion :that in m_l1PlayerPosition
            lbehaviours.m_Son.transform.SetPositionAndRotation(m_l1PlayerPosition.transform.GetChild(2).transform.position, m_l1PlayerPosition.transform.GetChild(2).transform.rotation);
            // The son is seated only after he has been moved, so he sits at his level-one spawn
            // point.
            action.SitDown(lbehaviours.m_Son, 0);
            lbehaviours.m_Friend.transform.SetPositionAndRotation(m_l1PlayerPosition.transform.GetChild(3).transform.position, m_l1PlayerPosition.transform.GetChild(3).transform.rotation);
            // Index 0 of m_InHandItems must exist on the character, or this throws before the
            // timer starts.
            lbehaviours.m_Friend.GetComponent<AIController>().m_InHandItems[0].SetActive(true);


            // Unlike most levels, this one uses PlayerArrowToLook, with a target taken straight
            // from the specifics' child 2 and not from LevelUtility.levelSpecificChild.
            CharacterUtil.PlayerArrowToLook(m_l1Specifics.transform.GetChild(2).transform, true);
            LevelUtility.setInstructions("Take your bag, get on bike and go to school!", true);
            LevelUtility.setCurrentLevelSpecifitcs(m_l1Specifics, true);
            // The countdown starts only now, after all placement, so setup never takes time off
            // the clock.
            StartTime();
            moviemaker.SetUpNewPlayer();
        }

        /// <summary>
        /// Places the player and one follower, turns on the in-hand item for both, and sets the
        /// follower to trail the player.
        /// </summary>
        public void LevelTwo()
        {
            LevelState.makeArrowNeeded();
            m_GameManager.GetComponent<PlayerSwitching>().getPlayer(0);
            m_Player.SetActive(true);
            m_Player.transform.position = m_l2PlayerPosition.transform.position;

            // ----Locking Rotations on Level 2 ------
            m_Player.transform.SetPositionAndRotation(m_l2PlayerPosition.transform.GetChild(0).transform.position, m_l2PlayerPosition.transform.GetChild(0).transform.rotation);
            lbehaviours.m_Friend.transform.SetPositionAndRotation(m_l2PlayerPosition.transform.GetChild(1).transform.position, m_l2PlayerPosition.transform.GetChild(1).transform.rotation);
            m_Player.GetComponent<PlayerController>().m_InHandItems[0].SetActive(true);
            lbehaviours.m_Friend.GetComponent<AIController>().m_InHandItems[0].SetActive(true);
            // The follower is given the player's transform with an offset of (0, 0, -2), so its
            // destination follows the player rather than staying at a fixed point.
            lbehaviours.m_Friend.GetComponent<HumanAIMovement>().setDestination(m_Player.transform, new Vector3(0, 0, -2), 0);
            lbehaviours.m_MissJean.GetComponent<AIController>().Carry(2);
            // The arrow target is child 1 of level 2's specifics, looked up by level number and
            // child index.
            CharacterUtil.ArrowToLook(m_Player, LevelUtility.levelSpecificChild(2, 1).transform, true);
            LevelUtility.setInstructions("Go to your class! you are already late.", true);
            LevelUtility.setCurrentLevelSpecifitcs(m_l2Specifics, true);
            StartTime();
            moviemaker.SetUpNewPlayer();
        }

        /// <summary>
        /// Sets up the level whose success Update detects: a friend and two teachers are placed and
        /// activated, and three names are queued that must all be removed to win.
        /// </summary>
        public void LevelThree()
        {
            LevelState.makeArrowNeeded();
            m_GameManager.GetComponent<PlayerSwitching>().getPlayer(0);
            m_Player.SetActive(true);
            m_Player.transform.position = m_l3PlayerPosition.transform.position;

            // ------ Locking Rotations on Level 3-----------
            m_Player.transform.SetPositionAndRotation(m_l3PlayerPosition.transform.GetChild(0).transform.position, m_l3PlayerPosition.transform.GetChild(0).transform.rotation);
            lbehaviours.m_Friend.transform.SetPositionAndRotation(m_l3PlayerPosition.transform.GetChild(1).transform.position, m_l3PlayerPosition.transform.GetChild(1).transform.rotation);
            // Turns on the map marker for the friend, one of the three targets named below.
            lbehaviours.m_Friend.GetComponent<MapMarker>().isActive = true;
            lbehaviours.m_MrPetter.SetActive(true);
            lbehaviours.m_MrPetter.transform.SetPositionAndRotation(m_l3PlayerPosition.transform.GetChild(2).transform.position, m_l3PlayerPosition.transform.GetChild(2).transform.rotation);
            lbehaviours.m_MissRose.SetActive(true);
            lbehaviours.m_MissRose.transform.SetPositionAndRotation(m_l3PlayerPosition.transform.GetChild(3).transform.position, m_l3PlayerPosition.transform.GetChild(3).transform.rotation);
            // These three entries are what Update's Names.Count check waits on, so each target
            // must remove its own entry.
            LevelObjectsController.Names.Add("Tina");
            LevelObjectsController.Names.Add("Rose");
            LevelObjectsController.Names.Add("Petter");

            CharacterUtil.ArrowToLook(m_Player, lbehaviours.m_Friend.transform, true);
            LevelUtility.setInstructions("Today is your Birthday, Take Selfie with your friends and Teachers marked on map!", true);
            LevelUtility.setCurrentLevelSpecifitcs(m_l3Specifics, true);
            StartTime();
            moviemaker.SetUpNewPlayer();
        }

        /// <summary>
        /// Places the player and two seated companions, then points the arrow at child 1 of level
        /// 4's specifics.
        /// </summary>
        public void LevelFour()
        {
            LevelState.makeArrowNeeded();
            m_GameManager.GetComponent<PlayerSwitching>().getPlayer(0);
            m_Player.SetActive(true);
            m_Player.transform.position = m_l4PlayerPosition.transform.position;

            // ---Locking Levl 4
            m_Player.transform.SetPositionAndRotation(m_l4PlayerPosition.transform.GetChild(0).transform.position, m_l4PlayerPosition.transform.GetChild(0).transform.rotation);
            lbehaviours.m_Friend.transform.SetPositionAndRotation(m_l4PlayerPosition.transform.GetChild(1).transform.position, m_l4PlayerPosition.transform.GetChild(1).transform.rotation);
            // This character is positioned before being activated, so it first appears at its
            // spawn pose.
            lbehaviours.m_Timmy.transform.SetPositionAndRotation(m_l4PlayerPosition.transform.GetChild(2).transform.position, m_l4PlayerPosition.transform.GetChild(2).transform.rotation);
            lbehaviours.m_Timmy.SetActive(true);
            action.SitDown(lbehaviours.m_Friend, 0);
            action.SitDown(lbehaviours.m_Timmy, 0);
            CharacterUtil.ArrowToLook(m_Player, LevelUtility.levelSpecificChild(4, 1).transform, true);
            LevelUtility.setInstructions("Time to lunch! Your Friends are waiting for you in Cafeteria. Go to Cafeteria.", true);
            LevelUtility.setCurrentLevelSpecifitcs(m_l4Specifics, true);
            StartTime();
            moviemaker.SetUpNewPlayer();
        }

        /// <summary>
        /// Sends the friend toward the target that the arrow also points at, then seats another
        /// character with index 1.
        /// </summary>
        public void LevelFive()
        {
            LevelState.makeArrowNeeded();
            m_GameManager.GetComponent<PlayerSwitching>().getPlayer(0);
            m_Player.SetActive(true);
            m_Player.transform.position = m_l5PlayerPosition.transform.position;           

            // --------Locking Rotation on Level 5--------
            m_Player.transform.SetPositionAndRotation(m_l5PlayerPosition.transform.GetChild(0).transform.position, m_l5PlayerPosition.transform.GetChild(0).transform.rotation);
            lbehaviours.m_Friend.transform.SetPositionAndRotation(m_l5PlayerPosition.transform.GetChild(1).transform.position, m_l5PlayerPosition.transform.GetChild(1).transform.rotation);
            lbehaviours.m_Friend.GetComponent<HumanAIMovement>().setDestination(LevelUtility.levelSpecificChild(5, 1).transform);
            // Run is called after setDestination, so the friend runs rather than walks to that
            // point.
            lbehaviours.m_Friend.GetComponent<HumanAIMovement>().Run();
            action.SitDown(lbehaviours.m_Principal, 1);
            CharacterUtil.ArrowToLook(m_Player, LevelUtility.levelSpecificChild(5, 1).transform, true);
            LevelUtility.setInstructions("Some boys are fighting with your friend! Call Principal to end the fight!", true);
            LevelUtility.setCurrentLevelSpecifitcs(m_l5Specifics, true);
            StartTime();
            moviemaker.SetUpNewPlayer();
        }

        /// <summary>
        /// Places the player, a friend and the bike; the arrow and the map marker both point at the
        /// bike.
        /// </summary>
        public void LevelSix()
        {
            LevelState.makeArrowNeeded();
            m_GameManager.GetComponent<PlayerSwitching>().getPlayer(0);
            m_Player.SetActive(true);
            m_Player.transform.position = m_l6PlayerPosition.transform.position;

            //----Locked Rotation on Level 6 ----
            m_Player.transform.SetPositionAndRotation(m_l6PlayerPosition.transform.GetChild(0).transform.position, m_l6PlayerPosition.transform.GetChild(0).transform.rotation);
            lbehaviours.m_Friend.transform.SetPositionAndRotation(m_l6PlayerPosition.transform.GetChild(1).transform.position, m_l6PlayerPosition.transform.GetChild(1).transform.rotation);
            // The bike takes child 3 of the position object; child 2 is not read in this level.
            lbehaviours.m_Bike.transform.SetPositionAndRotation(m_l6PlayerPosition.transform.GetChild(3).transform.position, m_l6PlayerPosition.transform.GetChild(3).transform.rotation);
            CharacterUtil.ArrowToLook(m_Player, lbehaviours.m_Bike.transform, true);
            m_Player.GetComponent<PlayerController>().m_InHandItems[0].SetActive(true);
            lbehaviours.m_Friend.GetComponent<AIController>().m_InHandItems[0].SetActive(true);
            lbehaviours.m_Bike.GetComponent<MapMarker>().isActive = true;
            // Schedules a spoken line through LevelUtility.ShowTalk with the two timing values
            // given.
            LevelUtility.ShowTalk(3f, "Tina: Julia would you drop me to my home, i think nobady has come to pick me up.", 5f);
            lbehaviours.m_Friend.GetComponent<HumanAIMovement>().setDestination(m_Player.transform, new Vector3(0, 0, -2), 0);
            LevelUtility.setInstructions("Your school time is over. You are free to go home, Tina need lift to her home!", true);
            LevelUtility.setCurrentLevelSpecifitcs(m_l6Specifics, true);
            StartTime();
            moviemaker.SetUpNewPlayer();
        }

        /// <summary>
        /// Starts with the player in a phone-call pose instead of under joystick control, with the
        /// mother and the bike placed and the friend hidden.
        /// </summary>
        public void LevelSeven()
        {
            LevelState.makeArrowNeeded();
            m_GameManager.GetComponent<PlayerSwitching>().getPlayer(0);
            m_Player.SetActive(true);
            m_Player.transform.position = m_l7PlayerPosition.transform.position;

            //----Locked Rotations on Level 7 -----
            m_Player.transform.SetPositionAndRotation(m_l7PlayerPosition.transform.GetChild(0).transform.position, m_l7PlayerPosition.transform.GetChild(0).transform.rotation);
            lbehaviours.m_Mother.transform.SetPositionAndRotation(m_l7PlayerPosition.transform.GetChild(1).transform.position, m_l7PlayerPosition.transform.GetChild(1).transform.rotation);
            lbehaviours.m_Mother.SetActive(true);
            lbehaviours.m_Friend.SetActive(false);
            lbehaviours.m_Bike.transform.SetPositionAndRotation(m_l7PlayerPosition.transform.GetChild(2).transform.position, m_l7PlayerPosition.transform.GetChild(2).transform.rotation);
            CharacterUtil.ArrowToLook(m_Player, LevelUtility.levelSpecificChild(7, 3).transform, true);
            // The joystick is hidden while the dial animation plays; the 5-second delay below runs
            // through lbehaviours.PlayCoroutine.
            m_Joystick.SetActive(false);
            CharacterUtil.player().GetComponent<TakeSelfie>().Mobile.SetActive(true);
            // The "phone" bool is set before Play("Dial"), so the animator is already in its phone
            // state when the clip starts.
            CharacterUtil.player().GetComponent<Animator>().SetBool("phone", true);
            CharacterUtil.player().GetComponent<Animator>().Play("Dial");
            lbehaviours.PlayCoroutine(lbehaviours.AddDelay(5f));
            LevelUtility.setInstructions("Mom's car got broken she need a ride to go home!", true);
            LevelUtility.setCurrentLevelSpecifitcs(m_l7Specifics, true);
            StartTime();
            moviemaker.SetUpNewPlayer();
        }
        /// <summary>
        /// Places and seats the mother and the son with different SitDown indices, turns the prop
        /// on and hides the friend.
        /// </summary>
        public void LevelEight()
        {
            LevelState.makeArrowNeeded();
            m_GameManager.GetComponent<PlayerSwitching>().getPlayer(0);
            m_Player.SetActive(true);
            m_Player.transform.position = m_l8PlayerPosition.transform.position;

            //----Locking Rotation on Level 8----
            m_Player.transform.SetPositionAndRotation(m_l8PlayerPosition.transform.GetChild(0).transform.position, m_l8PlayerPosition.transform.GetChild(0).transform.rotation);
            lbehaviours.m_Mother.transform.SetPositionAndRotation(m_l8PlayerPosition.transform.GetChild(1).transform.position, m_l8PlayerPosition.transform.GetChild(1).transform.rotation);
            lbehaviours.m_Mother.SetActive(true);
            action.SitDown(lbehaviours.m_Mother, 1);
            lbehaviours.m_Son.transform.SetPositionAndRotation(m_l8PlayerPosition.transform.GetChild(2).transform.position, m_l8PlayerPosition.transform.GetChild(2).transform.rotation);
            lbehaviours.m_Son.SetActive(true);
            action.SitDown(lbehaviours.m_Son, 2);
            lbehaviours.m_launch.SetActive(true);
            lbehaviours.m_Friend.SetActive(false);
            CharacterUtil.ArrowToLook(m_Player, LevelUtility.levelSpecificChild(8, 1).transform, true);
            LevelUtility.setInstructions("Tina need help, Email her today's lecture but Thomas lost your tab, Ask him about Tab.", true);
            LevelUtility.setCurrentLevelSpecifitcs(m_l8Specifics, true);
            StartTime();
            moviemaker.SetUpNewPlayer();
        }
        /// <summary>
        /// Like level eight but with no seating; it places the mother and the son, turns the prop
        /// on and hides the friend.
        /// </summary>
        public void LevelNine()
        {
            LevelState.makeArrowNeeded();
            m_GameManager.GetComponent<PlayerSwitching>().getPlayer(0);
            m_Player.SetActive(true);
            m_Player.transform.position = m_l9PlayerPosition.transform.position;
            //---Locking Rotation on Level 9------
            m_Player.transform.SetPositionAndRotation(m_l9PlayerPosition.transform.GetChild(0).transform.position, m_l9PlayerPosition.transform.GetChild(0).transform.rotation);
            lbehaviours.m_Mother.transform.SetPositionAndRotation(m_l9PlayerPosition.transform.GetChild(1).transform.position, m_l9PlayerPosition.transform.GetChild(1).transform.rotation);
            lbehaviours.m_Mother.SetActive(true);
            lbehaviours.m_Son.transform.SetPositionAndRotation(m_l9PlayerPosition.transform.GetChild(2).transform.position, m_l9PlayerPosition.transform.GetChild(2).transform.rotation);
            CharacterUtil.ArrowToLook(m_Player, LevelUtility.levelSpecificChild(9, 1).transform, true);
            lbehaviours.m_launch.SetActive(true);
            lbehaviours.m_Friend.SetActive(false);
            LevelUtility.setInstructions("Mom is calling for you go to kitchen!", true);
            LevelUtility.setCurrentLevelSpecifitcs(m_l9Specifics, true);
            StartTime();
            moviemaker.SetUpNewPlayer();
        }

        /// <summary>
        /// Mirrors LevelOne's layout using the level-ten position and specifics objects, with the
        /// same instruction text.
        /// </summary>
        public void LevelTen()
        {
            LevelState.makeArrowNeeded();
            m_GameManager.GetComponent<PlayerSwitching>().getPlayer(0);
            m_Player.SetActive(true);
            m_Player.transform.position = m_l1PlayerPosition.transform.position;
            lbehaviours.m_launch.SetActive(true);

            // ---Locking Rotation on Level 10---
            m_Player.transform.SetPositionAndRotation(m_l10PlayerPosition.transform.GetChild(0).transform.position, m_l10PlayerPosition.transform.GetChild(0).transform.rotation);
            lbehaviours.m_Mother.transform.SetPositionAndRotation(m_l10PlayerPosition.transform.GetChild(1).transform.position, m_l10PlayerPosition.transform.GetChild(1).transform.rotation);
            lbehaviours.m_Son.transform.SetPositionAndRotation(m_l10PlayerPosition.transform.GetChild(2).transform.position, m_l10PlayerPosition.transform.GetChild(2).transform.rotation);
            action.SitDown(lbehaviours.m_Son, 0);
            lbehaviours.m_Friend.transform.SetPositionAndRotation(m_l10PlayerPosition.transform.GetChild(3).transform.position, m_l10PlayerPosition.transform.GetChild(3).transform.rotation);
            lbehaviours.m_Friend.GetComponent<AIController>().m_InHandItems[0].SetActive(true);


            CharacterUtil.PlayerArrowToLook(m_l10Specifics.transform.GetChild(2).transform, true);
            LevelUtility.setInstructions("Take your bag, get on bike and go to school!", true);
            LevelUtility.setCurrentLevelSpecifitcs(m_l10Specifics, true);
            StartTime();
            moviemaker.SetUpNewPlayer();
        }

        /// <summary>
        /// Hides the secondary HUD and the joystick together; showPlayerUI turns both back on.
        /// </summary>
        void hidePlayerUI()
        {
            m_SecondaryHud.SetActive(false);
            m_Joystick.SetActive(false);
        }

        void showPlayerUI()
        {
            m_SecondaryHud.SetActive(true);
            m_Joystick.SetActive(true);
        }

        /// <summary>
        /// Hides the controls that would appear in a selfie: the secondary HUD's first child, the
        /// run button, the timer panel and the up button. showUIForSelfie restores the same four.
        /// </summary>
        public void hideUIForSelfie()
        {
            m_SecondaryHud.transform.GetChild(0).gameObject.SetActive(false);
            CharacterUtil.RunButton(false);
            m_TimerPanel.SetActive(false);
            GameManagerMaster.instance.m_UpButton.SetActive(false);
        }
        public void showUIForSelfie()
        {
            m_SecondaryHud.transform.GetChild(0).gameObject.SetActive(true);
            CharacterUtil.RunButton(true);
            m_TimerPanel.SetActive(true);
            GameManagerMaster.instance.m_UpButton.SetActive(true);
        }

        /// <summary>
        /// Only hides the joystick and raises isfailed on the GameManagerMaster; Update hides the
        /// timer panel right after calling this.
        /// </summary>
        void failwindow()
        {
            m_Joystick.SetActive(false);
            m_GameManager.GetComponent<GameManagerMaster>().isfailed = true;
        }
        /// <summary>
        /// Starts a new success coroutine each time it is called, and nothing here checks for one
        /// already running.
        /// </summary>
        public void Success()
        {
            StartCoroutine(successWait());
        }

        /// <summary>
        /// Only stores the pose in m_PPosition and m_PRotation; nothing in this class reads them
        /// back.
        /// </summary>
        public void PlayerPosNRot(Vector3 Pos, Quaternion Rot)
        {
            m_PPosition = Pos;
            m_PRotation = Rot;
        }

        /// <summary>
        /// Returns whatever CLevelSpecifics holds at the time of the call.
        /// </summary>
        public GameObject getLevelSpecifics()
        {
            return CLevelSpecifics;
        }

        /// <summary>
        /// Setting Time.timeScale to 0 also freezes the countdown and any WaitForSeconds in
        /// progress until timeScale is raised again.
        /// </summary>
        public void Tutorial()
        {
            Time.timeScale = 0;
            m_Joystick.SetActive(false);
        }

        /// <summary>
        /// Both the timer panel and readytoGo are needed: Update counts down only while readytoGo
        /// is true.
        /// </summary>
        public void StartTime()
        {
            m_TimerPanel.SetActive(true);
            readytoGo = true;
        }

        /// <summary>
        /// Forwards the dialog-closed event to the level behaviours.
        /// </summary>
        public void DialogFinished()
        {
            lbehaviours.DialogClosed();
        }

        /// <summary>
        /// Uses the "Tutorial" PlayerPrefs key. If the key is missing or 0, it waits 2 seconds and
        /// then pauses through Tutorial. If it is 1, it waits 0 seconds, unpauses, shows the
        /// joystick and, when level one's specifics are not yet active, starts play. With any other
        /// stored value it does nothing after the wait.
        /// </summary>
        public IEnumerator TutorialWait()
        {
            float waitTime = 0;
            if (!PlayerPrefs.HasKey("Tutorial") || PlayerPrefs.GetInt("Tutorial") == 0)
            {
                waitTime = 2;
            }
            // WaitForSeconds uses scaled time, so the 2-second wait passes only while
            // Time.timeScale is above 0. A zero wait still yields for one frame.
            yield return new WaitForSeconds(waitTime);
            if (PlayerPrefs.HasKey("Tutorial"))
            {
                if (PlayerPrefs.GetInt("Tutorial") == 1)
                {
                    if (Time.timeScale == 0)
                    {
                        Time.timeScale = 1;
                    }
                    if (!m_Joystick.activeInHierarchy)
                    {
                        m_Joystick.SetActive(true);
                    }
                    // When level one's specifics are already active, the level is taken to be
                    // under way and the start sequence is skipped.
                    if (!m_l1Specifics.activeInHierarchy)
                    {
                        readytoGo = true;
                        m_Player.transform.position = m_l1PlayerPosition.transform.position;
                        m_totalKill = 1;
                        // Resets the people count and turns spawning on before the start pop-up is
                        // shown.
                        LevelObjectsController.mPeople = 0;
                        isSpawning = true;
                        m_GameManager.GetComponent<GameManagerMaster>().ShowStartPopUp();
                    }

                }
                else if (PlayerPrefs.GetInt("Tutorial") == 0)
                {
                    Tutorial();
                }
            }
            else
            {
                Tutorial();
            }
        }

        public IEnumerator CloseFridgeDoor()
        {
            yield return new WaitForSeconds(2f);
        }

        /// <summary>
        /// Runs the end of a level: 2 seconds of delay, then the player is stopped, the camera
        /// orbits and effects play, then 3 more seconds before the level is marked cleared, 5
        /// seconds of scaled time in all.
        /// </summary>
        public IEnumerator successWait()
        {
            yield return new WaitForSeconds(2);
            // Player Part
            m_Player.GetComponent<JoystickEvent>().Stop();
            // Set again here for levels whose success does not come through Update's level-three
            // check.
            islevelEnded = true;
            // The countdown stops with the level, so the time left can no longer run out.
            readytoGo = false;
            LevelState.ArrowNotNeeded();
            // The orbit first takes the vehicle camera's target. If the bike camera is active,
            // that target is replaced with the player, and the bike camera is turned off too.
            m_PlayerCamera.GetComponent<RotateAroundObject>().player = m_PlayerCamera.GetComponent<VehicleCamera>().target;
            m_PlayerCamera.GetComponent<VehicleCamera>().enabled = false;
            m_BikeCanas.SetActive(false);
            if (m_PlayerCamera.GetComponent<BikeCamera>().enabled == true)
            {
                m_PlayerCamera.GetComponent<RotateAroundObject>().player = m_Player.transform;
                m_PlayerCamera.GetComponent<BikeCamera>().enabled = false;
            }
            // The orbit keeps running until StopCameraRotation disables it.
            m_PlayerCamera.GetComponent<RotateAroundObject>().enabled = true;
            hidePlayerUI();
            m_Joystick.SetActive(false);
            if (SuccessParticles != null)
            {
                // Particles are spawned 0.3 units back along world Z from the player, only when a
                // prefab is assigned.
                Instantiate(SuccessParticles, m_Player.transform.position - new Vector3(0, 0, 0.3f), Quaternion.identity);
            }
            // The game manager's audio is lowered to 0.2 while the success clip plays at full
            // volume; this coroutine does not restore it.
            m_GameManager.GetComponent<AudioSource>().volume = 0.2f;
            GetComponent<AudioSource>().PlayOneShot(SuccessAudio, 1f);
            yield return new WaitForSeconds(3);           
            // Reached only after the second wait, so the orbit and the effects play before the
            // cleared state is set.
            LevelState.MakelevelCleared();
        }

        /// <summary>
        /// Stops the orbit that successWait started.
        /// </summary>
        public void StopCameraRotation()
        {
            m_PlayerCamera.GetComponent<RotateAroundObject>().enabled = false;
        }
    }
}
