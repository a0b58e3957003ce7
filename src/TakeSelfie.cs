/*
 * Drives the in-game phone: taking it out and putting it away, switching a selfie camera mode on
 * and off, capturing shots, and browsing them in a gallery panel. UseMobile and SelfieMode are
 * toggles that choose a branch from isUsing and isSelfieMode. SelfieModeOn changes the camera's
 * field of view and near clip plane and saves the old clip value in clipping, which SelfieModeOff
 * writes back. Take passes the camera, the preview image and pics to GallerySaver.TakeShot and
 * reports a posed person to the level behaviours. ShowGallery, NextPic and PreviousPic share
 * picCounter and use the gallery's children by index: 0 holds the picture, 1 and 2 are the back
 * and forward buttons, and 4 is shown only when there are no pictures.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Managers;
using Utility;

public class TakeSelfie : MonoBehaviour
{
    public GameObject Mobile;
    public Sprite[] mobileSprites;
    public GameObject useMobileBtn;
    public GameObject SelfieModeBtn;
    public GameObject GalleryBtn;
    public GameObject cameraFrame;
    public GameObject takeBtn;
    public RawImage SelfieTaken;
    /// <summary>
    /// GallerySaver.TakeShot receives this list; the gallery reads it by picCounter and opens on
    /// the last entry.
    /// </summary>
    public List<CapturedImage> pics = new List<CapturedImage>();
    [HideInInspector]
    public bool isUsing = false;
    public bool SelfiMode = false;
    public Camera m_Camera;

    public AudioClip ClickPic;
    

    public MakeSelfiePoze makeSelfiePose;

    private GameObject Person;
    private string Screen_Shot_File_Name;

    public GameObject Gallery;

    /// <summary>
    /// Index of the picture in the gallery; ShowGallery sets it to -1 when pics is empty.
    /// </summary>
    private int picCounter = 0; 

    /// <summary>
    /// Near clip plane saved by SelfieModeOn and written back by SelfieModeOff; running On twice
    /// without Off in between would store 0.01 here.
    /// </summary>
    private float clipping;

    [HideInInspector]
    public bool isSelfieMode = false;

    public void UseMobile()
    {
        if (isUsing)
        {
            PutDownMobile();
        }
        else
        {
            TakeOutMobile();
        }

    }

    public void TakeOutMobile()
    {
        isUsing = true;
        Mobile.SetActive(true);
        this.GalleryBtn.SetActive(true);
        LevelManager.instance.hideUIForSelfie();
        SelfieModeBtn.SetActive(true);
        // mobileSprites needs at least two entries: index 1 while the phone is out, index 0 once
        // it is put away.
        useMobileBtn.GetComponent<Image>().sprite = mobileSprites[1];
    }
    public void PutDownMobile()
    {
        // HideGallery runs first because it turns GalleryBtn, SelfieModeBtn and Mobile back on;
        // the lines after it then switch them off again.
        this.HideGallery();
        Person = null;
        isUsing = false;
        GalleryBtn.SetActive(false);
        Mobile.SetActive(false);
        LevelManager.instance.showUIForSelfie();
        SelfieModeBtn.SetActive(false);
        useMobileBtn.GetComponent<Image>().sprite = mobileSprites[0];
    }

    public void SelfieMode()
    {
        if (isSelfieMode)
        {
            SelfieModeOff();
        }
        else
        {
            SelfieModeOn();
        }
    }

    public void SelfieModeOn()
    {
        
        this.GalleryBtn.SetActive(false);
        
        
        makeSelfiePose.lookAt = m_Camera.transform;

        makeSelfiePose.MakeReady();

        makeSelfiePose.gameObject.SetActive(true);
        

        // This may be null; Take asks makeSelfiePose again when it is.
        Person = makeSelfiePose.getPerson();

        useMobileBtn.SetActive(false);
        takeBtn.SetActive(true);

        cameraFrame.SetActive(true);



        // SelfieModeOff sets the field of view to a fixed 40 and does not restore the earlier
        // value; both modes call CamSwitch.
        m_Camera.fieldOfView = 50;
        m_Camera.GetComponent<CameraRelated.VehicleCamera>().CamSwitch();

        clipping = m_Camera.nearClipPlane;
        m_Camera.nearClipPlane = 0.01f;

        // The UseIK component is enabled if needed, then given pair 0 and marked as being in a
        // selfie.
        if (!GetComponent<UseIK>().enabled)
        {
            GetComponent<UseIK>().enabled = true;
        }
        GetComponent<UseIK>().SetPair(0);
        GetComponent<UseIK>().isSelfie = true;
        isSelfieMode = true;
    }
    public void SelfieModeOff()
    {
        this.GalleryBtn.SetActive(true);

        makeSelfiePose.lookAt = null;
        makeSelfiePose.NotReady();

        makeSelfiePose.gameObject.SetActive(false);
        Person = null;

        useMobileBtn.SetActive(true);
        takeBtn.SetActive(false);

        cameraFrame.SetActive(false);

        CharacterUtil.JoyStick().enabled = true;

        m_Camera.fieldOfView = 40;
        m_Camera.GetComponent<CameraRelated.VehicleCamera>().CamSwitch();

        m_Camera.nearClipPlane = clipping;

        GetComponent<UseIK>().isSelfie = false;
        isSelfieMode = false;
        // Hides the preview that Take fills, so it does not remain on screen after selfie mode
        // ends.
        SelfieTaken.gameObject.SetActive(false);
        SelfieModeBtn.SetActive(true);
    }

    public void ShowGallery()
    {
        // Selfie mode is left first, which brings back the saved camera settings and hides the
        // preview before the gallery opens.
        if (isSelfieMode)
        {
            SelfieModeOff();
        }
        LevelManager.instance.m_GameManager.GetComponent<PlayerSwitching>().minimap.gameObject.SetActive(false);
        


        CharacterUtil.JoyStick().enabled = false;

        // Example: three pictures give picCounter 2, so pics[2] is shown first; an empty list
        // gives -1 and the empty-state branch.
        picCounter = pics.Count - 1;
        

        if (picCounter < 0 )
        {
            Gallery.transform.GetChild(4).gameObject.SetActive(true);
            Gallery.transform.GetChild(2).gameObject.SetActive(false);
            Gallery.transform.GetChild(1).gameObject.SetActive(false);

        }
        else if ( picCounter >= 0 )
        {
            // With a single picture there is nothing to browse, so both buttons are hidden;
            // with more, the back button that an earlier opening or browse hid shows again.
            if (picCounter == 0)
            {
                Gallery.transform.GetChild(2).gameObject.SetActive(false);
                Gallery.transform.GetChild(1).gameObject.SetActive(false);

            }
            else
            {
                Gallery.transform.GetChild(1).gameObject.SetActive(true);
            }
            Gallery.transform.GetChild(4).gameObject.SetActive(false);
            Gallery.transform.GetChild(0).GetComponent<RawImage>().texture = pics[picCounter].texture;
        }
        
        Gallery.SetActive(true);
        // The phone is hidden while the gallery is open; HideGallery shows it again.
        Mobile.SetActive(false);
    }
    /// <summary>
    /// Shows the phone and its buttons again and turns the joystick and minimap back on, reversing
    /// ShowGallery.
    /// </summary>
    public void HideGallery()
    {
        GalleryBtn.SetActive(true);
        useMobileBtn.SetActive(true);
        SelfieModeBtn.SetActive(true);
        Gallery.SetActive(false);
        Mobile.SetActive(true);
        CharacterUtil.JoyStick().enabled = true;
        LevelManager.instance.m_GameManager.GetComponent<PlayerSwitching>().minimap.gameObject.SetActive(true);
    }

    /// <summary>
    /// Example with three pictures: from index 1 the first branch moves to pics[2]. A later press
    /// at index 2 takes the second branch, shows the same picture again and hides the forward
    /// button, so that button only hides on a press made while already at the last picture.
    /// </summary>
    public void NextPic()
    {
        if (picCounter < pics.Count-1) {
            Gallery.transform.GetChild(1).gameObject.SetActive(true);
            Gallery.transform.GetChild(0).GetComponent<RawImage>().texture = pics[++picCounter].texture;
            
        }
        
        else if (picCounter == pics.Count-1)
        {
            Gallery.transform.GetChild(1).gameObject.SetActive(true);
            Gallery.transform.GetChild(0).GetComponent<RawImage>().texture = pics[picCounter].texture;
            Gallery.transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            Gallery.transform.GetChild(2).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Mirrors NextPic: with three pictures, index 2 moves to pics[1]; a press at index 0 shows
    /// pics[0] again and hides the back button.
    /// </summary>
    public void PreviousPic()
    {
        if (picCounter > 0)
        {
            Gallery.transform.GetChild(2).gameObject.SetActive(true);
            Gallery.transform.GetChild(0).GetComponent<RawImage>().texture = pics[--picCounter].texture;
        }
        else if(picCounter == 0)
        {
            Gallery.transform.GetChild(2).gameObject.SetActive(true);
            Gallery.transform.GetChild(0).GetComponent<RawImage>().texture = pics[picCounter].texture;
            Gallery.transform.GetChild(1).gameObject.SetActive(false);
        }
        else if(picCounter < 0)
        {
            Gallery.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The selfie and take buttons, the preview, the minimap and the joystick are turned off before
    /// TakeShot and back on after it, all within this call.
    /// </summary>
    public void Take()
    {
        SelfieModeBtn.SetActive(false);
        takeBtn.SetActive(false);
        SelfieTaken.gameObject.SetActive(false);
        LevelManager.instance.m_GameManager.GetComponent<PlayerSwitching>().minimap.gameObject.SetActive(false);

        CharacterUtil.JoyStick().enabled = false;

        SoundManager.instance.PlaySound(SoundManager.FX.CAMERA_CLICK);
        GallerySaver.TakeShot(m_Camera, SelfieTaken, pics);
        

        // The person cached by SelfieModeOn is used first; otherwise the pose is asked again and
        // the result is cached. If neither gives a person, no selfie is reported.
        if (Person != null)
        {
            LevelManager.instance.lbehaviours.SelfieTakenWith(Person);
        }
        else
        {
            if (makeSelfiePose.getPerson() != null)
            {
                Person = makeSelfiePose.getPerson();
                LevelManager.instance.lbehaviours.SelfieTakenWith(Person);
            }
        }
        LevelManager.instance.m_GameManager.GetComponent<PlayerSwitching>().minimap.gameObject.SetActive(true);
        CharacterUtil.JoyStick().enabled = true;
        takeBtn.SetActive(true);
        SelfieModeBtn.SetActive(true);
        
    }

    
}
