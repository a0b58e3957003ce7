/*
 * Runs the scripted story of the levels. The public callbacks (trigger entered, item picked up,
 * state changed, placed or put down, animation spot used, dialog closed, selfie taken) each branch
 * first on LevelState.CurrentLevel and then, in most branches, on the private actionCount step
 * counter. A branch plays one story step through talk lines, AI movement, arrows, UI and the
 * shared HumanActions instance, and usually increments actionCount so that the next callback runs
 * the next step. Timed follow-ups are started through AddDelay on the LevelManager, which calls
 * GeneralPurposeMethod after its wait. A step therefore often leaves actionCount at exactly the
 * value a GeneralPurposeMethod branch checks for. Cut scenes sit between StartCutScene, which
 * records and hides the CutSceneInvisibles, and AfterCutSceneLogic, which restores them. Dialogs
 * are chosen by setting the dialog index before StartDialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Managers;
using Utility;
using Virtual;
using Virtual.AI;
using CameraRelated;
using Serialized.Dialog;
namespace Serialized
{
    /// <summary>
    /// Level behaviours controls the flow of the levels.
    /// Trigger, pick up, placing and dialog callbacks branch on
    /// LevelState.CurrentLevel and the current action count.
    /// The physical actions between objects are defined in
    /// HumanActions, which is used to play animations on the models.
    /// </summary>
    [Serializable]
    public class LevelBehaviours
    {
        /// <summary>
        /// Scene characters that the level branches move, animate or hand items to; a field left
        /// unassigned throws as soon as a branch that uses it runs.
        /// </summary>
        [Header("Player & AI Related Items")]
        public GameObject m_Bike;
        public GameObject m_Friend;                             //Level2 & 6
        public GameObject m_MissJean;
        public GameObject m_Tim;                                //Level2 
        public GameObject m_MrPetter;                           //Level3
        public GameObject m_MissRose;                           //Level3
        public GameObject m_Timmy;
        public GameObject m_Principal;                          //Level5

        [Header("Home People")]
        public GameObject m_Mother;
        public GameObject m_Baby;
        public GameObject[] m_BabyParticles;
        public GameObject m_Son;

        [Header("Home Related Items")]
        public GameObject m_launch;
        /// <summary>
        /// The placement target whose PickItem gets a new next state on each of the first two
        /// level-1 AI placements (see AIItemPlaceAction and PlaceAndUpdateState).
        /// </summary>
        public GameObject m_TrollyPlacer;                       //Level1

        /// <summary>
        /// StartCutScene calls PlayFromTimelines on this, so it must be assigned before any cut
        /// scene is requested; it is hidden in the inspector and not set there by hand.
        /// </summary>
        [HideInInspector]
        public Managers.CutSceneManager cutSceneManager;
        [HeaderAttribute("Objects to Hide for CutScene including UI")]
        public List<StatePreserver> CutSceneInvisibles;         //Reference Of all objects needs to hide for Cut Scene
        /// <summary>
        /// One entry per level. PlaceAndUpdateState picks the entry whose level matches the current
        /// level and uses its things list, indexed by placingActions, as the successive next states
        /// of a placement target.
        /// </summary>
        [Header("Level Related Things")]
        public List<NextItem> next;
        public GameObject m_City;

        [Header("UI")]

        public GameObject m_TalkPanel;
        public GameObject m_TalkButton;                         //This is the Button which is added in Unity UI. it is static and does not change throughout levels.
        /// <summary>
        /// Shown and then faded to transparent by fadeOut when a level-4 dialog closes.
        /// </summary>
        public Image blackScreen;
        public DialogSystem[] dialogs;                          // This variable holds the reference to each dialog prefab, each dialog has its script, no extra script is used for handling dialogs.

        /// <summary>
        /// Index into dialogs used by StartDialog, TalkWrapper and TalkWrapper2; callers set it
        /// immediately before StartDialog, so it must stay below dialogs.Length.
        /// </summary>
        [HideInInspector]
        public int dialog = 0;                                  //This is an index variable that holds current dialog.

        /// <summary>
        /// Step counter for the current level. Branches compare it to an exact value and bump it by
        /// one, so the order of callbacks decides which branch runs. For example, in level 3 it
        /// goes 0 to 1 on a pick up, 1 to 2 on an uncarry, 2 to 3 on the next pick up, and 3 to 4
        /// in PerformAnimationAction.
        /// </summary>
        [SerializeField] //Serialize Field shows this variable in unity editor, giving more status about the behaviour of the script.
        private int actionCount;                                //Manages Tutorial's Logic within Unit.

        /// <summary>
        /// Starts at 0 and is incremented only by the level-1 branch of AIItemPlaceAction. That
        /// branch stops at 2, so it only ever indexes things[0] and things[1].
        /// </summary>
        private int placingActions;                             //Manages actions of placing objects in home in level 1 only

        public HumanActions actions = new HumanActions();       //reference to HumanAction's Script Serialized version that includes all physical actions happen between objects.

        /// <summary>
        /// Called for a level's main trigger. Levels 1, 3, 4, 5, 6, 8 and 9 act on every call,
        /// level 2 acts only when actionCount is 1, and level 7 steps through two calls; levels
        /// without a branch do nothing.
        /// </summary>
        public void GenericTrigger()
        {

            if (LevelState.CurrentLevel == 1)
            {

                LevelUtility.ShowTalk(0.2f, "Park Bike here, Go meet your firend, she is waiting for you.", 3f);
                m_Bike.transform.Find("Arrow").GetComponent<Pointer>().point = LevelUtility.levelSpecificChild(1, 5).transform;
                LevelUtility.levelSpecificChild(1, 3).SetActive(true);
                LevelUtility.levelSpecificChild(1, 7).SetActive(false);

            }

            else if (LevelState.CurrentLevel == 2)
            {
                // Starts a chain: after 0.3 s AddDelay calls GeneralPurposeMethod, which still
                // sees actionCount 1 and plays the fall. That step raises the count to 2 and
                // schedules another 0.5 s delay, whose GeneralPurposeMethod call re-enables the
                // joystick disabled here.
                if (actionCount == 1) {
                    CharacterUtil.JoyStick().enable = false;
                    m_Tim.GetComponent<Animator>().Play("Flex");
                    PlayCoroutine(AddDelay(0.3f));                    
                }
            }

            else if (LevelState.CurrentLevel == 3)
            {

                LevelManager.instance.m_l3Specifics.transform.GetChild(7).gameObject.SetActive(false);
                LevelManager.instance.m_l3Specifics.transform.GetChild(8).gameObject.SetActive(true);
                LevelManager.instance.m_FillingPanel.SetActive(false);
                LevelManager.instance.gameManagerMaster.setInstructions("Take Car to Picnic Point!");
            }

            else if (LevelState.CurrentLevel == 4)
            {
                // Seats the player with SitDown variant 0 and ends the level in the same call.
                actions.SitDown(CharacterUtil.player(), 0);
                LevelUtility.TriggerSuccess();
            }

            else if (LevelState.CurrentLevel == 5)
            {
                // The principal stands up and turns toward the player before dialog 0 opens with
                // the principal as first speaker; closing it sends the principal toward the player
                // (see DialogClosed).
                actions.GetUp(m_Principal);
                m_Principal.transform.LookAt(CharacterUtil.player().transform.position);
                dialog = 0;
                StartDialog(m_Principal, CharacterUtil.player(), true);

            }

            else if (LevelState.CurrentLevel == 6)
            {
                LevelUtility.ShowTalk(0.1f, "Take bike and drop Tina to her House!", 5f);

            }

            else if (LevelState.CurrentLevel == 7)
            {
                // The first call only shows the talk line and the second seats the mother on the
                // bike; from a count of 2 on, this branch does nothing.
                if (actionCount == 0) {
                    LevelUtility.ShowTalk(0.1f, "Take bike to Mom's place and pick her up!", 5f);
                    actionCount++;
                } else if (actionCount == 1) {
                    m_Bike.GetComponent<TakeLeaveVehicle>().SitOnbike(m_Mother);
                    actionCount++;

                }
            }

            else if (LevelState.CurrentLevel == 8)
            {
                LevelUtility.ShowTalk(0.1f, "Leave Trolly and Put Items on Shelf", 3f);
            }

            else if (LevelState.CurrentLevel == 9)
            {
                actions.Sleep(CharacterUtil.player(), 0);
                LevelUtility.TriggerSuccess();
            }
        }

        /// <summary>
        /// Second per-level trigger, with no actionCount checks; levels without a branch (1, 8 and
        /// 9) ignore it.
        /// </summary>
        public void Generic2Trigger()
        {

            if (LevelState.CurrentLevel == 2)
            {
                actions.SitDown(CharacterUtil.player(), 0);
                LevelUtility.TriggerSuccess();
            }

            else if (LevelState.CurrentLevel == 3)
            {
                // Hides the joystick UI and also stops the player's JoystickEvent. Levels 3 and 7
                // both do this before handing control to other code.
                lManager().m_Joystick.SetActive(false);
                CharacterUtil.player().GetComponent<JoystickEvent>().Stop();

            }

            else if (LevelState.CurrentLevel == 4)
            {
                // Turns on the first child of the second child of the level-4 specifics object.
                LevelManager.instance.m_l4Specifics.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
            }

            else if (LevelState.CurrentLevel == 5)
            {
                LevelUtility.ShowTalk(0.3f, "Julia Go run and call Principal for help! run! run!", 4f);
            }

            else if (LevelState.CurrentLevel == 6)
            {
                LevelUtility.TriggerSuccess();
            }

            else if (LevelState.CurrentLevel == 7)
            {
                lManager().m_Joystick.SetActive(false);
                CharacterUtil.player().GetComponent<JoystickEvent>().Stop();
                // After 0.2 s the camera targets the player and its first switch view becomes the
                // player's seventh child transform (GetChild(6)).
                PlayCoroutine(CameraSwitch(0.2f, CharacterUtil.player(), CharacterUtil.player().transform.GetChild(6).transform));
            }

            else if (LevelState.CurrentLevel == 10)
            {
                LevelManager.instance.m_l10Specifics.transform.GetChild(2).gameObject.SetActive(false);
                // Calls LevelManager.Success directly, while the other branches go through
                // LevelUtility.TriggerSuccess.
                LevelManager.instance.Success();

            }

        }
        //Method to show Prefab of Cut Scene which play timeline on it. it also hide all objects required before playing cutscene.
        public void StartCutScene(int director, int cutScene)
        {
            // The states are recorded in a full pass before anything is hidden. activeInHierarchy
            // reads false for an object whose parent is inactive, so hiding an earlier list item
            // that is a parent of a later one would record the later item as hidden and leave it
            // off after the cut scene.
            for (int i = 0; i < CutSceneInvisibles.Count; i++)
            {
                if (CutSceneInvisibles[i].item.activeInHierarchy) { CutSceneInvisibles[i].preState = true; }
                else
                { CutSceneInvisibles[i].preState = false; }
            }//sets logic for which objects will trigger after the cutscene finishes.
            for (int i = 0; i < CutSceneInvisibles.Count; i++)
            {
                CutSceneInvisibles[i].item.SetActive(false);
            }
            // Only the director and cut scene indices are forwarded; checking them is left to the
            // cut scene manager.
            cutSceneManager.PlayFromTimelines(director, cutScene);            //Play Requested cutScene
        }

        /// <summary>
        /// Counterpart of StartCutScene. It re-activates only the items whose preState was recorded
        /// as true, then applies per-level changes.
        /// </summary>
        public void AfterCutSceneLogic()
        {
            for (int i = 0; i < CutSceneInvisibles.Count; i++)
            {
                // Only SetActive(true) is called here, so an item that was hidden before the cut
                // scene stays hidden.
                if (CutSceneInvisibles[i].preState) { CutSceneInvisibles[i].item.SetActive(true); }
            }//turns on objects after cutscene finishes
            ChangeObjectState();//Turn on obejects after cutscene finishes depending on which level is on currently..
        }

        /// <summary>
        /// Runs after every cut scene. Camera movement is paused for every level, including those
        /// whose branch is empty or missing.
        /// </summary>
        public void ChangeObjectState()
        {

            GameManagerMaster.instance.PauseCamMovement();
            if (LevelState.CurrentLevel == 1)
            {
                // Level 1 swaps the eleventh child of the level-1 specifics (GetChild(10)) off and
                // the fourth (GetChild(3)) on.
                lManager().m_l1Specifics.transform.GetChild(10).gameObject.SetActive(false);
                lManager().m_l1Specifics.transform.GetChild(3).gameObject.SetActive(true);
            }

            else if (LevelState.CurrentLevel == 2)
            {

            }

            else if (LevelState.CurrentLevel == 4)
            {
                LevelUtility.TriggerSuccess();
            }

            else if (LevelState.CurrentLevel == 6)
            {

            }

        }
        /// <summary>
        /// Target of AddDelay and PlayAnimation, so it usually runs a fixed time after another
        /// callback. Levels 2 and 4 branch on actionCount. Levels 3, 5 and 6 end the level on any
        /// call. Level 7 opens dialog 1 on every call.
        /// </summary>
        public void GeneralPurposeMethod()
        {
            if (LevelState.CurrentLevel == 1) { }
            else if (LevelState.CurrentLevel == 2)
            {
                if (actionCount == 0)
                {
                    // Miss Jean carries item 1, slows to speed 1, prepares patrol points and
                    // starts patrolling. After this the count is 1, which is what the level-2
                    // GenericTrigger branch waits for.
                    m_MissJean.GetComponent<AIController>().Carry(1);
                    m_MissJean.GetComponent<NavMeshAgent>().speed = 1f;
                    m_MissJean.GetComponent<HumanAIMovement>().PetrollingSetUp();
                    m_MissJean.GetComponent<HumanAIMovement>().isPetrolling = true;
                    actionCount++;
                }
                else if (actionCount == 1)
                {
                    CharacterUtil.player().GetComponent<JoystickEvent>().Stop();
                    // Root motion is turned on so the fall animation moves the body. Step 2,
                    // reached through the 0.5 s AddDelay, turns it back off together with the
                    // joystick.
                    CharacterUtil.player().GetComponent<Animator>().applyRootMotion = true;
                    CharacterUtil.player().GetComponent<Animator>().SetTrigger("fall");
                    SoundManager.instance.PlaySound(2);
                    actionCount++;
                    PlayCoroutine(AddDelay(0.5f));
                }
                else if (actionCount == 2)
                {
                    SoundManager.instance.PlaySound(0);
                    CharacterUtil.JoyStick().enable = true;
                    CharacterUtil.player().GetComponent<Animator>().applyRootMotion = false;
                    // The friend heads for the twentieth level-2 child (index 19) with 0 as the
                    // second argument.
                    m_Friend.GetComponent<HumanAIMovement>().setDestination(
                        LevelUtility.levelSpecificChild(2, 19).transform, 0f);
                    actionCount++;
                }
            }
            else if (LevelState.CurrentLevel == 3)
            {
                LevelUtility.TriggerSuccess();
            }
            else if (LevelState.CurrentLevel == 4)
            {
                // Count 1 is reached from PerformAnimationAction's first level-4 step. Count 2 is
                // reached by the AddDelay started here, which re-enables the joystick hidden in
                // this step.
                if (actionCount == 1)
                {
                    LevelUtility.ShowTalk(0.1f, "Ok!", 1f);
                    actions.WakeUp(m_Son);
                    // The son is placed relative to level-4 child 1: for a child at (2, 1, 5) the
                    // son goes to (2, 0.3, 5.5), that is 0.5 further along z and 0.7 lower.
                    Vector3 pos = LevelUtility.levelSpecificChild(4, 1).transform.position;
                    pos.z += 0.5f;
                    pos.y -= 0.7f;
                    m_Son.transform.position = pos;
                    m_Son.transform.LookAt(CharacterUtil.player().transform.position);
                    m_Son.GetComponent<HumanAIMovement>().ActivateAI();
                    m_Son.GetComponent<HumanAIMovement>().setDestination(LevelUtility.levelSpecificChild(4, 10).transform);
                    lManager().m_Joystick.SetActive(false);
                    PlayCoroutine(AddDelay(2f));
                    actionCount++;
                }
                else if (actionCount == 2)
                {
                    lManager().m_Joystick.SetActive(true);
                    actionCount++;
                }
                else if (actionCount == 6)
                {
                    CharacterUtil.player().GetComponent<Animator>().SetBool("craft", false);
                    LevelUtility.levelSpecificChild(4, 7).SetActive(true);
                    actionCount++;
                }
            }
            else if (LevelState.CurrentLevel == 5)
            {
                // Shows the son's first in-hand item before ending level 5; this runs 2 s after an
                // item is placed (see ItemPlaceAction).
                m_Son.GetComponent<AIController>().m_InHandItems[0].SetActive(true);
                LevelUtility.TriggerSuccess();
            }

            else if (LevelState.CurrentLevel == 6)
            {
                LevelUtility.TriggerSuccess();
            }

            else if (LevelState.CurrentLevel == 7)
            {
                dialog = 1;
                StartDialog(CharacterUtil.player(), m_Mother, true);
            }
        }
        /// <summary>
        /// Hides the panel's first child as well as the panel itself.
        /// </summary>
        public void HideTalk()
        {
            m_TalkPanel.transform.GetChild(0).gameObject.SetActive(false);
            m_TalkPanel.SetActive(false);
        }
        /// <summary>
        /// Shorthand for the LevelManager singleton; it returns null if that instance is not set
        /// yet.
        /// </summary>
        public LevelManager lManager()
        {
            return LevelManager.instance;
        }
        /// <summary>
        /// Applies the next item for the current placing step to the placement target. The loop
        /// does not break, so if several entries share the current level, each is applied in turn
        /// and the last one wins. It throws if things has no element at index placingActions.
        /// </summary>
        public void PlaceAndUpdateState(GameObject place, List<NextItem> nextItems)
        {
            for (int i = 0; i < nextItems.Count; i++)
            {
                if (nextItems[i].level == LevelState.CurrentLevel)
                {
                    place.GetComponent<PickItem>().nextState = nextItems[i].things[placingActions].gameObject;
                    // The flag is set before UpdateNextState, and the player's UpdateNext is
                    // cleared before checkNextState, so both re-reads see the new state.
                    place.GetComponent<PickItem>().isNextState = true;
                    place.GetComponent<PickItem>().UpdateNextState();
                    CharacterUtil.player().GetComponent<PlayerController>().UpdateNext = false;
                    CharacterUtil.player().GetComponent<PlayerController>().checkNextState();

                    // The item value is copied only when the next-state object carries its own
                    // PickItem; otherwise the target keeps its previous item.
                    if (nextItems[i].things[placingActions].gameObject.GetComponent<PickItem>() != null)
                    {
                        place.GetComponent<PickItem>().item = nextItems[i].things[placingActions].gameObject.GetComponent<PickItem>().item;
                    }
                }
            }
        }
        /// <summary>
        /// This class is a plain serializable object, not a MonoBehaviour, so it cannot start
        /// coroutines itself. They run on the LevelManager and stop if that object is disabled or
        /// destroyed.
        /// </summary>
        public void PlayCoroutine(IEnumerator coroutineToPlay)
        {
            LevelManager.instance.StartCoroutine(coroutineToPlay);
        }
        /// <summary>
        /// Called when the player picks something up. The item argument is not read. Level 8 ends
        /// on any pick up, and level 3 acts at counts 0 and 2.
        /// </summary>
        public void PickUpAction(GameObject item)
        {
            if (LevelState.CurrentLevel == 3)
            {
                // The baby's NavMeshAgent is disabled and its patrol flag cleared, so it stops
                // moving once it is picked up.
                if (actionCount == 0)
                {
                    m_Baby.GetComponent<NavMeshAgent>().enabled = false;
                    m_Baby.GetComponent<HumanAIMovement>().isPetrolling = false;
                    actionCount++;
                }
                else if (actionCount == 2)
                {

                    // The son is moved one unit back along z, turned to the player, stood up, and
                    // sent after the player with 2f as the second argument.
                    Vector3 pos = m_Son.transform.position;
                    pos.z--;
                    m_Son.transform.position = pos;
                    m_Son.transform.LookAt(CharacterUtil.player().transform);
                    actions.GetUp(m_Son);
                    m_Son.GetComponent<HumanAIMovement>().setDestination(CharacterUtil.player().transform, 2f);
                    LevelUtility.ShowTalk(0.1f, "Come on thomas. its time to sleep! Come With Me", 2f);

                    actionCount++;
                }
            }

            else if (LevelState.CurrentLevel == 8)
            {
                LevelUtility.TriggerSuccess();
            }
        }
        /// <summary>
        /// Called when an item changes state. Only level 4 acts, at counts 4 and 5.
        /// </summary>
        public void ItemStatechangeAction(GameObject Item)
        {
            if (LevelState.CurrentLevel == 2)
            {

            }

            else if (LevelState.CurrentLevel == 4)
            {
                if (actionCount == 4)
                {
                    // At count 4 the changed item is just shown and the count moves to 5, so the
                    // next state change takes the crafting branch below.
                    Item.SetActive(true);
                    actionCount++;
                }
                else if (actionCount == 5)
                {
                    Item.SetActive(true);
                    // Works on the player's fourth in-hand item (index 3): child 0 off, child 1
                    // and its first child on. The same swap is then applied to the changed item.
                    // It throws if the player holds fewer than four in-hand items.
                    CharacterUtil.player().GetComponent<PlayerController>().m_InHandItems[3].transform.GetChild(0).gameObject.SetActive(false);
                    CharacterUtil.player().GetComponent<PlayerController>().m_InHandItems[3].transform.GetChild(1).gameObject.SetActive(true);
                    CharacterUtil.player().GetComponent<PlayerController>().m_InHandItems[3].transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);

                    Item.transform.GetChild(0).gameObject.SetActive(false);
                    Item.transform.GetChild(1).gameObject.SetActive(true);
                    Item.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);

                    CharacterUtil.player().GetComponent<Animator>().SetBool("craft", true);
                    actionCount++;
                    // Leaves the count at 6, which the GeneralPurposeMethod branch reached after
                    // this 2 s delay expects.
                    PlayCoroutine(AddDelay(2f));
                }
            }
        }
        /// <summary>
        /// Called when the player places an item. Level 1 does nothing here; the level-1 placing
        /// steps are in AIItemPlaceAction.
        /// </summary>
        public void ItemPlaceAction(GameObject Item)
        {

            if (LevelState.CurrentLevel == 1) { }

            else if (LevelState.CurrentLevel == 5)
            {
                PlayCoroutine(AddDelay(2f));
            }

            else if (LevelState.CurrentLevel == 6)
            {
                // The exact, case-sensitive object name "bottle" is required; other placed items
                // in level 6 do nothing.
                if (Item.name.Equals("bottle"))
                {
                    // The baby shows its first in-hand item and IK is enabled with the left and
                    // right hand targets on that item's first two children. After 2 s
                    // GeneralPurposeMethod ends level 6.
                    GameObject heldBottle = m_Baby.GetComponent<AIController>().m_InHandItems[0];
                    heldBottle.SetActive(true);
                    m_Baby.GetComponent<UseIK>().enabled = true;
                    m_Baby.GetComponent<UseIK>().m_LeftHPosition = heldBottle.transform.GetChild(0).transform;
                    m_Baby.GetComponent<UseIK>().m_RightHPosition = heldBottle.transform.GetChild(1).transform;
                    PlayCoroutine(AddDelay(2f));
                }
            }
            else if (LevelState.CurrentLevel == 8)
            {
                LevelUtility.TriggerSuccess();
            }
            else if (LevelState.CurrentLevel == 9)
            {
                LevelUtility.TriggerSuccess();
            }
        }
        /// <summary>
        /// Called when the player uses an animation spot. Several levels step through actionCount
        /// here; levels 5 and 10 act without a count check or only at count 0.
        /// </summary>
        public void PerformAnimationAction()
        {
            if (LevelState.CurrentLevel == 1)
            {
                if (actionCount == 0)
                {
                    LevelUtility.ShowTalk(0.1f, "Take Bike and go to school!", 3f);
                    actionCount++;
                }
            }
            else if (LevelState.CurrentLevel == 2)
            {
                // This branch does not change the count. The 3 s AddDelay then runs
                // GeneralPurposeMethod, which at count 0 sets Miss Jean patrolling and moves the
                // count to 1, unless another callback has advanced it first.
                if (actionCount == 0)
                {
                    // Miss Jean drops her item, speeds up to 2.5 and walks toward the player with
                    // 3f as the second argument.
                    m_MissJean.GetComponent<AIController>().UnCarry(false);
                    m_MissJean.GetComponent<NavMeshAgent>().speed = 2.5f;
                    m_MissJean.GetComponent<HumanAIMovement>().setDestination(CharacterUtil.player().transform, 3f);
                    LevelUtility.ShowTalk(3f, "Miss Jean: Look who has arrived! take your seats.", 4f);
                    PlayCoroutine(AddDelay(3f));
                }
            }
            else if (LevelState.CurrentLevel == 3)
            {
                // Count 3 is reached after the second level-3 pick up. The son's AI is switched
                // off, he is posed on level-3 child 6 and put to sleep, and 2 s later
                // GeneralPurposeMethod ends level 3.
                if (actionCount == 3)
                {

                    m_Son.GetComponent<HumanAIMovement>().DeactivateAI();
                    // For a child at (4, 0, 2) the son is placed at (4, 0.7, 3), that is one unit
                    // further along z and 0.7 higher, and turned 90 degrees about the vertical
                    // axis.
                    Vector3 pos = LevelUtility.levelSpecificChild(3, 6).transform.position;
                    pos.z++;
                    pos.y += 0.7f;
                    m_Son.transform.position = pos;
                    m_Son.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                    actions.Sleep(m_Son, 0);
                    PlayCoroutine(AddDelay(2f));
                    actionCount++;
                }
            }
            else if (LevelState.CurrentLevel == 4)
            {
                if (actionCount == 0)
                {
                    LevelUtility.ShowTalk(0.2f, "Julia bring us the food, We are hungry and waiting for you.", 3f);
                    actionCount++;
                }
            }

            else if (LevelState.CurrentLevel == 5)
            {
                LevelUtility.ShowTalk(0.1f, "Bag is not here, find it in another room!", 2f);
            }

            else if (LevelState.CurrentLevel == 6)
            {
                if (actionCount == 0)
                {
                    LevelUtility.ShowTalk(3.3f, "Seems like nothing is missing. OK come with me, i am going to show you way to the kitchen!", 3f);
                    actionCount++;
                }
            }

            else if (LevelState.CurrentLevel == 7)
            {
                if (actionCount == 0)
                {
                    LevelUtility.ShowTalk(0.3f, "Phone is not here I think it is up stairs!", 4f);
                    actionCount++;
                }
                else if (actionCount == 1)
                {
                    LevelUtility.ShowTalk(0.3f, "Phone is still not here I think it is in launch down stairs!", 4f);
                    actionCount++;
                }
                else if (actionCount == 2)
                {
                    // The phone flag stays true until DialogClosed clears it for level 7.
                    CharacterUtil.player().GetComponent<Animator>().SetBool("phone", true);
                    CharacterUtil.player().GetComponent<Animator>().Play("Dial");
                    LevelUtility.ShowTalk(4.2f, "Hello Officer! I am Emma from Mr. Rufus's Home, someone is trying to break into house. Help Us!", 4f);
                    // After 8 s GeneralPurposeMethod opens dialog 1 with the mother for level 7; the
                    // call's talk line ends after it and leaves the dialog shown.
                    PlayCoroutine(AddDelay(8f));
                    actionCount++;

                }
            }

            else if (LevelState.CurrentLevel == 8)
            {
                if (actionCount == 0)
                {
                    // Dialog 2 is opened with the player as first speaker and the son as second.
                    dialog = 2;
                    StartDialog(CharacterUtil.player(), m_Son, true);
                    actionCount++;
                }
                else if (actionCount == 1)
                {
                    LevelUtility.ShowTalk(0.4f, "It is not here, It would probably somewhere in the launch. Try there", 4f);
                    actionCount++;
                }
            }

            else if (LevelState.CurrentLevel == 9)
            {
                if (actionCount == 0)
                {

                    m_Mother.transform.LookAt(CharacterUtil.player().transform);
                    // Dialog 3 is opened with the player as first speaker after the mother turns
                    // to face the player.
                    dialog = 3;
                    StartDialog(CharacterUtil.player(), m_Mother, true);
                    actionCount++;
                }
                else if (actionCount == 1)
                {
                    // This step only logs and advances the count to 2; level 9 ends through
                    // GenericTrigger instead.
                    Debug.Log("Player is Sleeping Now!");
                    actionCount++;
                }
            }
            else if (LevelState.CurrentLevel == 10 && actionCount == 0)
            {
                m_Mother.transform.LookAt(CharacterUtil.player().transform);
                LevelUtility.ShowTalk(0.1f, "Thank you for your help, I will give you a good reward for that. You can go now.", 3f);
                // Points the player's arrow at level-10 child 5 and re-enables the EasyJoystick
                // component on the joystick object.
                CharacterUtil.PlayerArrowToLook(LevelUtility.levelSpecificChild(10, 5).transform, true);
                lManager().m_Joystick.GetComponent<EasyJoystick>().enable = true;
                actionCount++;
            }
        }
        /// <summary>
        /// Called when the player puts down a carried item. The Item argument is not read; each
        /// level acts at one specific count.
        /// </summary>
        public void UncarryAction(GameObject Item)
        {

            if (LevelState.CurrentLevel == 2)
            {
                if (actionCount == 4)
                {
                    // Sleep variant 1 is used for the baby here, while level 3 uses variant 0.
                    actions.Sleep(m_Baby, 1);
                    LevelUtility.ShowTalk(0.1f, "Find Harry's Diaper in the room!", 2f);
                    actionCount++;
                }
            }

            else if (LevelState.CurrentLevel == 3)
            {
                if (actionCount == 1)
                {
                    m_Baby.GetComponent<NavMeshAgent>().enabled = false;
                    m_Baby.GetComponent<HumanAIMovement>().isPetrolling = false;
                    actions.Sleep(m_Baby, 0);
                    LevelUtility.ShowTalk(1f, "Now take Thomas to his room!", 2f);
                    actionCount++;
                }
            }
            else if (LevelState.CurrentLevel == 4)
            {
                // Logs the count on every level-4 uncarry. Only count 7, set by
                // GeneralPurposeMethod after crafting, ends the level, and since the count is not
                // raised, another uncarry at 7 calls TriggerSuccess again.
                Debug.Log(actionCount);
                if (actionCount == 7)
                {
                    LevelUtility.TriggerSuccess();
                }
            }
        }
        /// <summary>
        /// AI counterpart of PickUpAction. It makes the same level-3 changes at counts 0 and 2 and
        /// moves the same shared counter, so a player or an AI pick up can advance the level.
        /// </summary>
        public void AIPickUpAction(GameObject item)
        {
            if (LevelState.CurrentLevel == 3)
            {
                if (actionCount == 0)
                {
                    m_Baby.GetComponent<NavMeshAgent>().enabled = false;
                    m_Baby.GetComponent<HumanAIMovement>().isPetrolling = false;
                    actionCount++;
                }
                else if (actionCount == 2)
                {

                    Vector3 pos = m_Son.transform.position;
                    pos.z--;
                    m_Son.transform.position = pos;
                    m_Son.transform.LookAt(CharacterUtil.player().transform);
                    actions.GetUp(m_Son);
                    m_Son.GetComponent<HumanAIMovement>().setDestination(CharacterUtil.player().transform, 2f);
                    LevelUtility.ShowTalk(0.1f, "Come on thomas. its time to sleep! Come With Me", 2f);

                    actionCount++;
                }
            }

        }
        /// <summary>
        /// AI counterpart of ItemStatechangeAction with the same level-4 steps. The crafting swap
        /// still changes the player's fourth in-hand item and sets the player's craft flag.
        /// </summary>
        public void AIItemStatechangeAction(GameObject Item)
        {
            if (LevelState.CurrentLevel == 2)
            {

            }

            else if (LevelState.CurrentLevel == 4)
            {
                if (actionCount == 4)
                {
                    Item.SetActive(true);
                    actionCount++;
                }
                else if (actionCount == 5)
                {
                    Item.SetActive(true);
                    CharacterUtil.player().GetComponent<PlayerController>().m_InHandItems[3].transform.GetChild(0).gameObject.SetActive(false);
                    CharacterUtil.player().GetComponent<PlayerController>().m_InHandItems[3].transform.GetChild(1).gameObject.SetActive(true);
                    CharacterUtil.player().GetComponent<PlayerController>().m_InHandItems[3].transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);

                    Item.transform.GetChild(0).gameObject.SetActive(false);
                    Item.transform.GetChild(1).gameObject.SetActive(true);
                    Item.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);

                    CharacterUtil.player().GetComponent<Animator>().SetBool("craft", true);
                    actionCount++;
                    PlayCoroutine(AddDelay(2f));
                }
            }
        }
        /// <summary>
        /// AI counterpart of ItemPlaceAction. Unlike the player version, it carries out the level-1
        /// placing steps.
        /// </summary>
        public void AIItemPlaceAction(GameObject Item)
        {

            if (LevelState.CurrentLevel == 1)
            {
                // With placingActions starting at 0, the first call applies things[0] and the
                // second applies things[1]. From the third call on the counter is 2 and the branch
                // is skipped.
                if (placingActions >= 0 && placingActions <= 1)
                {
                    PlaceAndUpdateState(m_TrollyPlacer, next);
                    placingActions++;
                }
            }

            else if (LevelState.CurrentLevel == 5)
            {
                PlayCoroutine(AddDelay(2f));
            }

            else if (LevelState.CurrentLevel == 6)
            {
                if (Item.name.Equals("bottle"))
                {
                    GameObject heldBottle = m_Baby.GetComponent<AIController>().m_InHandItems[0];
                    heldBottle.SetActive(true);
                    m_Baby.GetComponent<UseIK>().enabled = true;
                    m_Baby.GetComponent<UseIK>().m_LeftHPosition = heldBottle.transform.GetChild(0).transform;
                    m_Baby.GetComponent<UseIK>().m_RightHPosition = heldBottle.transform.GetChild(1).transform;
                    PlayCoroutine(AddDelay(2f));
                }
            }
            else if (LevelState.CurrentLevel == 8)
            {
                LevelUtility.TriggerSuccess();
            }
            else if (LevelState.CurrentLevel == 9)
            {
                LevelUtility.TriggerSuccess();
            }
        }
        /// <summary>
        /// Only level 4 reacts. The AI is snapped to the given position and rotation before
        /// SitDown, so the sit starts from that exact pose.
        /// </summary>
        public void AIPerformAnimationAction(GameObject CallingAI, Vector3 position, Quaternion rotation)
        {
            if (LevelState.CurrentLevel == 4)
            {
                CallingAI.transform.position = position;
                CallingAI.transform.rotation = rotation;
                actions.SitDown(CallingAI, 0);
            }
        }
        /// <summary>
        /// AI counterpart of UncarryAction with the same branches and the same shared counter.
        /// </summary>
        public void AIUncarryAction(GameObject Item)
        {
            if (LevelState.CurrentLevel == 2)
            {
                if (actionCount == 4)
                {
                    actions.Sleep(m_Baby, 1);
                    LevelUtility.ShowTalk(0.1f, "Find Harry's Diaper in the room!", 2f);
                    actionCount++;
                }
            }

            else if (LevelState.CurrentLevel == 3)
            {
                if (actionCount == 1)
                {
                    m_Baby.GetComponent<NavMeshAgent>().enabled = false;
                    m_Baby.GetComponent<HumanAIMovement>().isPetrolling = false;
                    actions.Sleep(m_Baby, 0);
                    LevelUtility.ShowTalk(1f, "Now take Thomas to his room!", 2f);
                    actionCount++;
                }
            }
            else if (LevelState.CurrentLevel == 4)
            {
                Debug.Log(actionCount);
                if (actionCount == 7)
                {
                    LevelUtility.TriggerSuccess();
                }
            }
        }
        /// <summary>
        /// When the person is tagged Player, the joystick is hidden for the delay plus twice the
        /// length reported for layer 0 right after Play, then shown again. GeneralPurposeMethod
        /// runs at the end for any person.
        /// </summary>
        IEnumerator PlayAnimation(float delay, GameObject Person, string anim)
        {
            if (Person.gameObject.CompareTag("Player"))
            {
                LevelManager.instance.m_Joystick.SetActive(false);

            }
            yield return new WaitForSeconds(delay);
            Person.GetComponent<Animator>().Play(anim);

            float waittime = Person.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;

            yield return new WaitForSeconds(waittime * 2);
            if (Person.gameObject.CompareTag("Player"))
            {
                LevelManager.instance.m_Joystick.SetActive(true);
            }
            GeneralPurposeMethod();
        }
        /// <summary>
        /// Public so callbacks can schedule it through PlayCoroutine. The current level and
        /// actionCount are read only when the wait ends, not when it starts.
        /// </summary>
        public IEnumerator AddDelay(float delay)
        {
            yield return new WaitForSeconds(delay);
            GeneralPurposeMethod();
        }
        /// <summary>
        /// Waits, optionally replaces the camera's first switch view, sets the person as target,
        /// then calls CamSwitch. A null switchPoint keeps the existing first view.
        /// </summary>
        private IEnumerator CameraSwitch(float delay, GameObject Person, Transform switchPoint = null)
        {
            yield return new WaitForSeconds(delay);
            if (switchPoint != null)
            {
                lManager().m_PlayerCamera.GetComponent<VehicleCamera>().cameraSwitchView[0] = switchPoint;
            }
            lManager().m_PlayerCamera.GetComponent<VehicleCamera>().target = Person.transform;
            lManager().m_PlayerCamera.GetComponent<VehicleCamera>().CamSwitch();
        }

        /// <summary>
        /// The screen is kept on for 1 s, then faded to zero alpha over 2 s (ignoring time scale),
        /// and disabled once the 2 s wait ends.
        /// </summary>
        public IEnumerator fadeOut()
        {
            blackScreen.gameObject.SetActive(true);
            yield return new WaitForSeconds(1f);
            blackScreen.CrossFadeAlpha(0, 2, true);
            yield return new WaitForSeconds(2f);
            blackScreen.gameObject.SetActive(false);
        }
        /// <summary>
        /// Shows one talk line after a 2 s wait.
        /// </summary>
        IEnumerator PlayerTalk()
        {
            yield return new WaitForSeconds(2f);
            LevelUtility.ShowTalk(0.3f, "Ok, Let me check what's going on.", 3f);
        }
        /// <summary>
        /// The two waits add up to 5 s before the level ends.
        /// </summary>
        IEnumerator NextAction()
        {

            yield return new WaitForSeconds(3f);
            yield return new WaitForSeconds(2f);
            LevelUtility.TriggerSuccess();
        }
        /// <summary>
        /// Both wrappers forward to the dialog chosen by the dialog index, with argument 0 or 1.
        /// </summary>
        public void TalkWrapper()
        {
            dialogs[dialog].Dialog(0);
        }
        public void TalkWrapper2()
        {
            dialogs[dialog].Dialog(1);

        }
        /// <summary>
        /// Opens the dialog selected by the dialog index between the two people's Animators and
        /// shows the talk button. onFinish is passed through to the dialog.
        /// </summary>
        public void StartDialog(GameObject firstPerson, GameObject secondPerson, bool onFinish)
        {
            try
            {
                dialogs[dialog].InitateDialog(m_TalkPanel, m_TalkButton, onFinish, firstPerson.GetComponent<Animator>(),
                    secondPerson.GetComponent<Animator>());
                m_TalkButton.SetActive(true);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }

        }
        /// <summary>
        /// Called when a dialog is closed. Level 1 steps through counts 2 to 4, level 2 acts at
        /// count 0, and levels 4, 5 and 7 act on every close.
        /// </summary>
        public void DialogClosed()
        {

            if (LevelState.CurrentLevel == 1)
            {
                if (actionCount == 2)
                {
                    // At count 2 the count is not raised, so closing another dialog at this count
                    // repeats the same hiding and arrow change.
                    m_TalkButton.SetActive(false);
                    LevelUtility.levelSpecificChild(1, 2).SetActive(false);
                    CharacterUtil.PlayerArrowToLook(LevelUtility.levelSpecificChild(1, 11).transform, true);

                }
                else if (actionCount == 3)
                {
                    m_TalkButton.SetActive(false);
                    // The mother walks to the baby and immediately opens dialog 2 with the player.
                    // Closing that dialog reaches count 4, where she says "Follow Me!" and walks
                    // to the son.
                    m_Mother.GetComponent<HumanAIMovement>().setDestination(m_Baby.transform, 3f);
                    dialog = 2;
                    StartDialog(m_Mother, CharacterUtil.player(), true);
                    CharacterUtil.PlayerArrowToLook(LevelUtility.levelSpecificChild(1, 4).transform, true);
                    actionCount++;
                }
                else if (actionCount == 4)
                {
                    m_TalkButton.SetActive(false);
                    LevelUtility.ShowTalk(0.1f, "Follow Me!", 2f);
                    m_Mother.GetComponent<HumanAIMovement>().setDestination(m_Son.transform, 3f);
                    actionCount++;
                }
            }

            else if (LevelState.CurrentLevel == 2)
            {
                // This shares count 0 with GeneralPurposeMethod's level-2 Miss Jean step;
                // whichever runs first moves the count to 1 and the other is then skipped.
                if (actionCount == 0)
                {
                    m_TalkButton.SetActive(false);
                    m_TalkPanel.SetActive(false);
                    m_Mother.GetComponent<HumanAIMovement>().setDestination(
                        LevelUtility.levelSpecificChild(2, 4).transform);
                    CharacterUtil.PlayerArrowToLook(m_Baby.transform, true);
                    actionCount++;
                }
            }

            else if (LevelState.CurrentLevel == 3)
            {

            }

            else if (LevelState.CurrentLevel == 4)
            {
                LevelManager.instance.m_Joystick.SetActive(true);
                m_TalkButton.SetActive(false);
                // The black screen is enabled here and again inside fadeOut, then faded out while
                // the player camera switches.
                blackScreen.gameObject.SetActive(true);
                PlayCoroutine(fadeOut());
                LevelManager.instance.m_PlayerCamera.GetComponent<VehicleCamera>().CamSwitch();
            }
            else if (LevelState.CurrentLevel == 5)
            {
                m_Principal.GetComponent<HumanAIMovement>().setDestination(CharacterUtil.player().transform, 3f);
            }
            else if (LevelState.CurrentLevel == 7)
            {
                // Reverses the level-7 phone step in PerformAnimationAction: clears the phone
                // flag, brings back the joystick and hides the TakeSelfie component's Mobile
                // object.
                CharacterUtil.player().GetComponent<Animator>().SetBool("phone", false);
                LevelManager.instance.m_Joystick.SetActive(true);
                CharacterUtil.player().GetComponent<TakeSelfie>().Mobile.SetActive(false);
            }
        }
        public void AfterSoundPlayed()
        {

        }
        public void AIMeetDestination()
        {

        }
        /// <summary>
        /// Level 3 selfie hunt. The photographed person's name is removed from
        /// LevelObjectsController.Names and that person's map marker is turned off. If names
        /// remain, the first one decides the next hint: "Petter" points to Mr. Petter, anything
        /// else to Miss Rose.
        /// </summary>
        public void SelfieTakenWith(GameObject Person)
        {
            if (LevelState.CurrentLevel == 3)
            {
                for (int i = 0; i < LevelObjectsController.Names.Count; i++)
                {
                    if (LevelObjectsController.Names[i].Equals(Person.name))
                    {
                        // A match on "Tina" or "Rose" also enables the next teacher's map marker.
                        // For example, Names [Tina, Rose, Petter] and a selfie with a person named
                        // Tina leave [Rose, Petter], so the arrow and hint go to Miss Rose.
                        if (LevelObjectsController.Names[i].Equals("Tina"))
                        {
                            CharacterUtil.PlayerArrowToLook(m_MissRose.transform, true);
                            m_MissRose.GetComponent<MapMarker>().isActive = true;
                        }
                        else if (LevelObjectsController.Names[i].Equals("Rose"))
                        {
                            CharacterUtil.PlayerArrowToLook(m_MrPetter.transform, true);
                            m_MrPetter.GetComponent<MapMarker>().isActive = true;
                        }
                        LevelObjectsController.Names.RemoveAt(i);
                        if (Person.GetComponent<MapMarker>() != null)
                        {
                            Person.GetComponent<MapMarker>().isActive = false;
                        }
                    }
                }
                // Once the list is empty no hint is shown.
                if (LevelObjectsController.Names.Count != 0)
                {
                    if (LevelObjectsController.Names[0].Equals("Petter"))
                    {
                        CharacterUtil.PlayerArrowToLook(m_MrPetter.transform, true);
                        LevelUtility.ShowTalk(0.2f, "Now Take Selfie With your Science Teacher Mr. Petter", 3f);

                    }
                    else
                    {
                        CharacterUtil.PlayerArrowToLook(m_MissRose.transform, true);
                        LevelUtility.ShowTalk(0.2f, "Now Take Selfie With your English Teacher Miss. Rose", 3f);
                    }
                }
            }
        }
        /// <summary>
        /// In level 6, getting on the bike also seats the friend on it.
        /// </summary>
        public void PlayerSitOnVehicle()
        {
            if (LevelState.CurrentLevel == 6)
            {
                m_Bike.GetComponent<TakeLeaveVehicle>().SitOnbike(m_Friend);
            }
        }
    }
}
