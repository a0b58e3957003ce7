using CameraRelated;
using Example;
using Serialized;
using UnityEngine;
using UnityEngine.Playables;
using Utility;
using Xunit;

namespace Game.Tests
{
    public class DialogTests
    {
        [Fact]
        public void LevelSevenCallEndsWithTheDialog()
        {
            Scene scene = Play.Level(7);
            LevelBehaviours level = scene.Manager.lbehaviours;
            Animator player = scene.Player.GetComponent<Animator>();
            Animator mother = level.m_Mother.GetComponent<Animator>();
            // The call's button appears between 4.9 and 5.1 seconds into the level: it is hidden
            // after the first run and shown after 0.2 seconds more.
            Program.Run(4.9f);
            Assert.False(scene.TalkButton.gameObject.activeSelf);
            Program.Run(0.2f);
            Assert.True(scene.TalkButton.gameObject.activeSelf);
            Assert.Equal("Dialog 1: Hello!", Play.TalkLine(level));
            Assert.True(player.GetBool("talk"));

            // The first reply goes through TalkButton2 and later ones through TalkButton, and each
            // step hands the talk flag from one speaker's animator to the other's.
            scene.TalkButton2.onClick.Invoke();
            Assert.Equal("Hi, how are you?", Play.TalkLine(level));
            Assert.True(mother.GetBool("talk") && !player.GetBool("talk"));
            scene.TalkButton.onClick.Invoke();
            Assert.True(player.GetBool("talk") && !mother.GetBool("talk"));
            scene.TalkButton.onClick.Invoke();
            // After the last press the panel and button close, the phone is put away and the
            // joystick is back for play.
            Assert.False(level.m_TalkPanel.activeSelf || scene.TalkButton.gameObject.activeSelf);
            Assert.False(scene.Player.GetComponent<TakeSelfie>().Mobile.activeSelf || player.GetBool("phone"));
            Assert.True(scene.Manager.m_Joystick.activeSelf);
        }

        /// <summary>
        /// Opens the given dialog between the mother and son and calls TalkWrapper three times,
        /// which reaches the dialog's end in these tests, so the level's end-of-dialog part runs.
        /// </summary>
        static void Finish(LevelBehaviours level, int dialog)
        {
            level.dialog = dialog;
            level.StartDialog(level.m_Mother, level.m_Son, true);
            for (int i = 0; i < 3; i++)
            {
                level.TalkWrapper();
            }
        }

        [Fact]
        public void ClosingADialogDoesTheLevelsPart()
        {
            Scene scene = Play.Level(4);
            Finish(scene.Manager.lbehaviours, 0);
            // Closing dialog 0 in level four shows the black screen at once.
            Assert.True(scene.Manager.lbehaviours.blackScreen.gameObject.activeSelf);
            Program.Run(1.1f);
            // Graphic here only stores the target of its last CrossFadeAlpha, so 0 means a fade
            // out had started by 1.1 seconds.
            Assert.Equal(0f, scene.Manager.lbehaviours.blackScreen.alpha);
            Program.Run(2f);
            // By 3.1 seconds in all, the screen is hidden again.
            Assert.False(scene.Manager.lbehaviours.blackScreen.gameObject.activeSelf);
            // The camera is placed at the player's seventh child.
            Assert.Equal(scene.Player.transform.GetChild(6).position, scene.Manager.m_PlayerCamera.transform.position);

            scene = Play.Level(1);
            LevelBehaviours level = scene.Manager.lbehaviours;
            // In level one, after Play.Step moves the level on, closing dialog 1 leads straight
            // into the next dialog's first line.
            Play.Step(level, 3);
            Finish(level, 1);
            Assert.Equal("Dialog 2: Hello!", Play.TalkLine(level));
            // Distance is measured before and after half a second, so the mother only needs to be
            // heading toward the baby, not to arrive.
            float before = Vector3.Distance(level.m_Mother.transform.position, level.m_Baby.transform.position);
            Program.Run(0.5f);
            Assert.True(Vector3.Distance(level.m_Mother.transform.position, level.m_Baby.transform.position) < before);
            // The guide arrow is retargeted to the object that LevelUtility.levelSpecificChild(1,
            // 4) gives.
            Assert.Same(LevelUtility.levelSpecificChild(1, 4).transform, scene.Player.transform.Find("Arrow").GetComponent<Pointer>().point);
        }

        [Fact]
        public void PrincipalGetsUpTalksAndComesInLevelFive()
        {
            Scene scene = Play.Level(5);
            LevelBehaviours level = scene.Manager.lbehaviours;
            GameObject principal = level.m_Principal;
            // Placing the principal 10 units along +z from the player gives a known direction:
            // facing the player means facing -z, which the forward check below tests within 0.01.
            principal.transform.position = scene.Player.transform.position + new Vector3(0, 0, 10);
            Assert.True(principal.GetComponent<Animator>().GetBool("sit"));
            // The trigger makes the principal stand, turn and start dialog 0 with its button
            // shown.
            level.GenericTrigger();
            Assert.False(principal.GetComponent<Animator>().GetBool("sit"));
            Assert.True((principal.transform.forward - new Vector3(0, 0, -1)).magnitude < 0.01f);
            Assert.Equal("Dialog 0: Hello!", Play.TalkLine(level));
            Assert.True(scene.TalkButton.gameObject.activeSelf);

            for (int i = 0; i < 3; i++)
            {
                scene.TalkButton.onClick.Invoke();
            }
            // After the three presses close the dialog, one second of walking must bring the
            // principal under 9 units from the player, at least 1 unit closer.
            Program.Run(1f);
            Assert.True(Vector3.Distance(principal.transform.position, scene.Player.transform.position) < 9);
        }

        [Fact]
        public void TalkLineShowsAfterTheDelayForItsTime()
        {
            Scene scene = Play.Level(2);
            LevelBehaviours level = scene.Manager.lbehaviours;
            // Asks for Hello after a 1 second delay, kept for 2 seconds, so it should show from 1
            // to 3 seconds.
            LevelUtility.ShowTalk(1f, "Hello", 2f);
            Program.Run(0.9f);
            Assert.Null(Play.TalkLine(level));
            Program.Run(0.2f);
            Assert.Equal("Hello", Play.TalkLine(level));
            // At 2.9 seconds the line is still up; by 3.1 seconds both the panel and its first
            // child are hidden.
            Program.Run(1.8f);
            Assert.Equal("Hello", Play.TalkLine(level));
            Program.Run(0.2f);
            Assert.False(level.m_TalkPanel.activeSelf || level.m_TalkPanel.transform.GetChild(0).gameObject.activeSelf);
        }

        [Fact]
        public void CutSceneHidesThenRestoresAndChangesTheLevel()
        {
            Scene scene = Play.Level(1);
            LevelBehaviours level = scene.Manager.lbehaviours;
            // The city is hidden first, so the later check shows it is left hidden, as it was,
            // when the cut scene ends.
            level.m_City.SetActive(false);
            // The orbit camera is switched on with the player as its target, so the later check
            // shows the cut scene turning it off.
            scene.Manager.m_PlayerCamera.GetComponent<RotateAroundObject>().player = scene.Player.transform;
            scene.Manager.m_PlayerCamera.GetComponent<RotateAroundObject>().enabled = true;
            level.StartCutScene(0, 0);
            Assert.All(level.CutSceneInvisibles, hidden => Assert.False(hidden.item.activeSelf));
            PlayableDirector director = scene.Manager.GetComponent<Managers.CutSceneManager>().m_Directors[0];
            Program.Run(3.9f);
            Assert.True(director.time > 3.8);
            Assert.False(scene.Manager.m_SecondaryHud.activeSelf);

            // By 4.1 seconds the cut scene has ended: HUD and joystick return, and
            // levelSpecificChild(1, 10) is hidden while levelSpecificChild(1, 3) is shown.
            Program.Run(0.2f);
            Assert.True(scene.Manager.m_SecondaryHud.activeSelf && scene.Manager.m_Joystick.activeSelf);
            Assert.False(level.m_City.activeSelf);
            Assert.False(scene.Manager.m_PlayerCamera.GetComponent<RotateAroundObject>().enabled);
            Assert.False(LevelUtility.levelSpecificChild(1, 10).activeSelf);
            Assert.True(LevelUtility.levelSpecificChild(1, 3).activeSelf);

            // In level four the same cut scene ends the level within 6.1 seconds.
            scene = Play.Level(4);
            scene.Manager.lbehaviours.StartCutScene(0, 0);
            Program.Run(6.1f);
            Assert.True(scene.Manager.islevelEnded);
        }

        [Fact]
        public void UnknownDialogOnlyLogs()
        {
            Scene scene = Play.Level(8);
            // Dialog 9 is not one the level knows, so starting it must show neither the talk
            // button nor the panel.
            scene.Manager.lbehaviours.dialog = 9;
            scene.Manager.lbehaviours.StartDialog(scene.Player, scene.Manager.lbehaviours.m_Son, true);
            Assert.False(scene.TalkButton.gameObject.activeSelf);
            Assert.False(scene.Manager.lbehaviours.m_TalkPanel.activeSelf);
        }
    }
}
