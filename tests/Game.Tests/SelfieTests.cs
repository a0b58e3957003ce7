/*
 * Drives the TakeSelfie phone on the player through the scene's buttons: mobile, selfie mode,
 * take, gallery, next, previous and close gallery. Each test starts a level with Play.Level and
 * checks which HUD objects, phone buttons and camera settings are on after each press. Program.Run
 * advances frames where a change is applied during an update. Selfies with characters are tracked
 * through the static LevelObjectsController.Names list, which in level three shrinks as each
 * listed character is photographed. Taking pictures and paging the gallery share the pics list.
 */
using Example;
using Managers;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Xunit;

namespace Game.Tests
{
    public class SelfieTests
    {
        [Fact]
        public void MobileButtonTakesOutAndPutsAwayThePhone()
        {
            Scene scene = Play.Level(1);
            TakeSelfie phone = scene.Player.GetComponent<TakeSelfie>();
            LevelManager manager = scene.Manager;
            // One press shows the phone and its buttons and hides the secondary HUD's first child,
            // the run button, the timer and the up button. It also swaps the button sprite to
            // mobileSprites[1].
            scene.MobileButton.onClick.Invoke();
            Assert.True(phone.Mobile.activeSelf && phone.GalleryBtn.activeSelf && phone.SelfieModeBtn.activeSelf);
            Assert.False(manager.m_SecondaryHud.transform.GetChild(0).gameObject.activeSelf || manager.m_RunButton.activeSelf);
            Assert.False(manager.m_TimerPanel.activeSelf || scene.Master.m_UpButton.activeSelf);
            Assert.Same(phone.mobileSprites[1], scene.MobileButton.GetComponent<Image>().sprite);

            // The gallery is opened before the phone is put away, so the second mobile press is
            // shown to close it too and restore mobileSprites[0].
            scene.GalleryButton.onClick.Invoke();
            scene.MobileButton.onClick.Invoke();
            Assert.False(phone.Mobile.activeSelf || phone.Gallery.activeSelf || phone.GalleryBtn.activeSelf);
            Assert.True(manager.m_SecondaryHud.transform.GetChild(0).gameObject.activeSelf && manager.m_RunButton.activeSelf);
            Assert.True(manager.m_TimerPanel.activeSelf && scene.Master.m_UpButton.activeSelf);
            Assert.Same(phone.mobileSprites[0], scene.MobileButton.GetComponent<Image>().sprite);
        }

        [Fact]
        public void SelfieModeTurnsTheCameraAndHandsAround()
        {
            Scene scene = Play.Level(1);
            TakeSelfie phone = scene.Player.GetComponent<TakeSelfie>();
            Camera camera = scene.Manager.m_PlayerCamera.GetComponent<Camera>();
            UseIK ik = scene.Player.GetComponent<UseIK>();
            scene.MobileButton.onClick.Invoke();
            scene.SelfieModeButton.onClick.Invoke();
            // Selfie mode is checked a frame later. Then the camera has a field of view of 50 and
            // a near plane of 0.01 and sits at the player's seventh child, and the right hand's IK
            // goal is that same position.
            Program.Run(0.2f);
            Assert.True(phone.makeSelfiePose.gameObject.activeSelf && phone.takeBtn.activeSelf && phone.cameraFrame.activeSelf);
            Assert.False(phone.useMobileBtn.activeSelf);
            Assert.Equal(50, camera.fieldOfView);
            Assert.Equal(0.01f, camera.nearClipPlane);
            Assert.Equal(scene.Player.transform.GetChild(6).position, camera.transform.position);
            Assert.True(ik.enabled && ik.isSelfie);
            Assert.Same(ik.m_RightHandTargets[0], ik.m_RightHPosition);
            Assert.Equal(camera.transform.position, scene.Player.GetComponent<Animator>().GetIKPosition(AvatarIKGoal.RightHand));

            // The button is re-activated before the second press, which leaves selfie mode.
            scene.SelfieModeButton.gameObject.SetActive(true);
            scene.SelfieModeButton.onClick.Invoke();
            Program.Run(0.1f);
            // Leaving restores a field of view of 40 and a near plane of 0.3, and puts the camera
            // at the player's position plus (0, 2, -4).
            Assert.Equal(40, camera.fieldOfView);
            Assert.Equal(0.3f, camera.nearClipPlane);
            Assert.Equal(scene.Player.transform.position + new Vector3(0, 2, -4), camera.transform.position);
            Assert.False(ik.isSelfie || phone.SelfieTaken.gameObject.activeSelf);
            Assert.True(phone.SelfieModeBtn.activeSelf && phone.useMobileBtn.activeSelf);
        }

        [Fact]
        public void SelfiesWithTheThreeCountOnceAndEndLevelThree()
        {
            Scene scene = Play.Level(3);
            TakeSelfie phone = scene.Player.GetComponent<TakeSelfie>();
            Serialized.LevelBehaviours level = scene.Manager.lbehaviours;
            scene.MobileButton.onClick.Invoke();
            scene.SelfieModeButton.onClick.Invoke();
            // A picture with nobody posing is stored in pics but leaves all three names in the
            // list.
            scene.TakeButton.onClick.Invoke();
            Assert.Single(phone.pics);
            Assert.Equal(3, LevelObjectsController.Names.Count);

            // Entering the pose trigger with the friend sets the friend's selfie bool after a
            // frame.
            Play.Enter(phone.makeSelfiePose.gameObject, level.m_Friend);
            Program.Run(0.1f);
            Assert.True(level.m_Friend.GetComponent<Animator>().GetBool("selfie"));
            scene.TakeButton.onClick.Invoke();
            // Two takes with the friend remove just one name, leaving Rose and Petter, so a repeat
            // picture with the same character counts once.
            scene.TakeButton.onClick.Invoke();
            Assert.Equal(new[] { "Rose", "Petter" }, LevelObjectsController.Names);
            // The third picture shows in SelfieTaken, the joystick and minimap come back and the
            // camera click plays. The arrow and map marker move from the friend to Miss Rose.
            Assert.Same(phone.pics[2].texture, phone.SelfieTaken.texture);
            Assert.True(phone.SelfieTaken.gameObject.activeSelf && scene.Manager.m_Joystick.GetComponent<EasyJoystick>().enabled);
            Assert.True(scene.Manager.m_GameManager.GetComponent<PlayerSwitching>().minimap.gameObject.activeSelf);
            Assert.Equal("CameraClick", scene.Manager.m_GameManager.GetComponent<AudioSource>().played[0].name);
            Assert.Same(level.m_MissRose.transform, scene.Player.transform.Find("Arrow").GetComponent<Pointer>().point);
            Assert.True(level.m_MissRose.GetComponent<MapMarker>().isActive);
            Assert.False(level.m_Friend.GetComponent<MapMarker>().isActive);
            Program.Run(0.3f);
            Assert.Equal("Now Take Selfie With your English Teacher Miss. Rose", Play.TalkLine(level));

            // For each teacher, selfie mode is toggled twice before the take. Once both are done
            // the list is empty, and the level ends 2.1 seconds later.
            foreach (GameObject teacher in new[] { level.m_MissRose, level.m_MrPetter })
            {
                Play.Enter(phone.makeSelfiePose.gameObject, teacher);
                scene.SelfieModeButton.onClick.Invoke();
                scene.SelfieModeButton.onClick.Invoke();
                scene.TakeButton.onClick.Invoke();
            }
            Assert.Empty(LevelObjectsController.Names);
            Program.Run(2.1f);
            Assert.True(scene.Manager.islevelEnded);
        }

        [Fact]
        public void SelfieWithRoseFirstMarksPetter()
        {
            Scene scene = Play.Level(3);
            Serialized.LevelBehaviours level = scene.Manager.lbehaviours;
            // Calling SelfieTakenWith directly with Rose first leaves Tina and Petter and marks
            // Petter on the map.
            level.SelfieTakenWith(level.m_MissRose);
            Assert.Equal(new[] { "Tina", "Petter" }, LevelObjectsController.Names);
            Assert.True(level.m_MrPetter.GetComponent<MapMarker>().isActive);
        }

        [Fact]
        public void GalleryWalksThePicturesAndStopsAtTheEnds()
        {
            Scene scene = Play.Level(1);
            TakeSelfie phone = scene.Player.GetComponent<TakeSelfie>();
            Transform gallery = phone.Gallery.transform;
            scene.MobileButton.onClick.Invoke();
            scene.GalleryButton.onClick.Invoke();
            // With no pictures the gallery shows its fifth child and hides the second and third,
            // the children that later follow the paging position.
            Assert.True(gallery.GetChild(4).gameObject.activeSelf);
            Assert.False(gallery.GetChild(1).gameObject.activeSelf || gallery.GetChild(2).gameObject.activeSelf);
            scene.CloseGalleryButton.onClick.Invoke();

            scene.SelfieModeButton.onClick.Invoke();
            // Three takes fill pics at indexes 0 to 2. Opening the gallery from selfie mode then
            // leaves selfie mode and hides the phone, the empty-gallery child, the minimap and the
            // joystick.
            for (int i = 0; i < 3; i++)
            {
                scene.TakeButton.onClick.Invoke();
            }
            scene.GalleryButton.onClick.Invoke();
            RawImage picture = gallery.GetChild(0).GetComponent<RawImage>();
            Assert.False(phone.isSelfieMode || phone.Mobile.activeSelf || gallery.GetChild(4).gameObject.activeSelf);
            Assert.False(scene.Manager.m_GameManager.GetComponent<PlayerSwitching>().minimap.gameObject.activeSelf);
            Assert.False(scene.Manager.m_Joystick.GetComponent<EasyJoystick>().enabled);
            // The gallery opens on the newest picture, pics[2]. Next there keeps pics[2] and hides
            // the third child, so paging stops at that end.
            Assert.Same(phone.pics[2].texture, picture.texture);
            Assert.True(gallery.GetChild(1).gameObject.activeSelf);
            scene.NextButton.onClick.Invoke();
            Assert.Same(phone.pics[2].texture, picture.texture);
            Assert.False(gallery.GetChild(2).gameObject.activeSelf);
            // Previous shows the third child again, and two more presses reach pics[0], where the
            // second child is hidden at the other end.
            scene.PreviousButton.onClick.Invoke();
            Assert.True(gallery.GetChild(2).gameObject.activeSelf);
            for (int i = 0; i < 2; i++)
            {
                scene.PreviousButton.onClick.Invoke();
            }
            Assert.Same(phone.pics[0].texture, picture.texture);
            Assert.False(gallery.GetChild(1).gameObject.activeSelf);
            // Next from the first picture moves to pics[1] and shows the second child again.
            scene.NextButton.onClick.Invoke();
            Assert.Same(phone.pics[1].texture, picture.texture);
            Assert.True(gallery.GetChild(1).gameObject.activeSelf);

            // Closing the gallery returns to the phone with its three buttons and restores the
            // joystick and minimap.
            scene.CloseGalleryButton.onClick.Invoke();
            Assert.False(phone.Gallery.activeSelf);
            Assert.True(phone.GalleryBtn.activeSelf && phone.useMobileBtn.activeSelf && phone.SelfieModeBtn.activeSelf);
            Assert.True(phone.Mobile.activeSelf);
            Assert.True(scene.Manager.m_Joystick.GetComponent<EasyJoystick>().enabled);
            Assert.True(scene.Manager.m_GameManager.GetComponent<PlayerSwitching>().minimap.gameObject.activeSelf);
        }
    }
}
