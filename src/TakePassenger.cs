/*
 * When the player's car enters this trigger, it swaps the helper figure for the passenger, reveals
 * the end point and publishes its position through LevelState.pointer. It then fades the black
 * panel out and deactivates itself. A player on foot, matched by the PLAYER layer, only gets a
 * prompt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class TakePassenger : MonoBehaviour
{
    public GameObject particles;
    public GameObject helpingMale;
    public GameObject endPosition;
    public GameObject startCanvas;
    public Text startText;
    public GameObject BlackPanel;
    public Image blackScreen;
    public GameObject male;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerCar")
        {
            BlackPanel.SetActive(true);
            // This zone hides itself below, which would stop a coroutine of its own, so the fade
            // runs on the LevelManager.
            Managers.LevelManager.instance.StartCoroutine(fadeOut());
            helpingMale.SetActive(false);
            if (male != null)
            {
                male.SetActive(true);
            }
            particles.SetActive(false);
            // The collider is switched off before the object itself so the pickup cannot fire a
            // second time.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            endPosition.SetActive(true);
            LevelState.pointer = endPosition.transform.position;
            gameObject.SetActive(false);
        }
        else if (other.gameObject.layer == Managers.LevelManager.PLAYER)
        {
            startText.text = "Come with a bike or Car";
            startCanvas.SetActive(true);
        }
    }

    IEnumerator fadeOut()
    {
        blackScreen.CrossFadeAlpha(0f, 2f, false);
        // The wait equals the two-second fade, and both use scaled time, so the panel is hidden
        // only once it is fully transparent.
        yield return new WaitForSeconds(2f);
        BlackPanel.SetActive(false);
    }
}
