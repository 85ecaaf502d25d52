/*
 * Sets up the game-over panel's promotion or tip line and chooses between the present group and
 * the win group. Start retries itself until GameStateControl reports it is initialized. GUIEvents
 * calls CheckPresentState, CheckTipState and SwitchToText by message.
 */
using UnityEngine;

public class GameOverPanel : MonoBehaviour
{
    public GameStateControl gsc;
    public GameObject tipText;
    public GameObject AndroidPromotion;
    public GameObject AdPromotion;
    public GameObject fullscreenButton;
    public GameObject backButton;
    public GameObject WinGroup;
    public GameObject PresentGroup;
    public GameObject ChangeOutfitGroup;

    // Use this for initialization
	void Start ()
    {
        // Until gsc is ready, Start reschedules itself every 0.1 seconds; the outfit check below
        // runs on each attempt.
        if (gsc.isInitialized)
        {
            backButton.SetActive(true);
            int tipPick = UnityEngine.Random.Range(1, 101);
            // tipPick ranges from 1 to 100, so the ad promotion appears for 24 of those values
            // after 3 or more deaths since the reset, and for 49 of them before that. Either way
            // it needs a rewarded video to be ready.
            if ((gsc.deathsSinceToDo >= 3 && tipPick < 25 && UnityEngine.Advertisements.Advertisement.isReady("rewardedVideoZone")) || (gsc.deathsSinceToDo < 3 && tipPick < 50 && UnityEngine.Advertisements.Advertisement.isReady("rewardedVideoZone")))
            {
                AdPromotion.SetActive(true);
            }
            else
            {
                tipText.SetActive(true);
            }
            CheckTipState();
            CheckPresentState();
        }
        else
        {
            Invoke("Start", 0.1f);
        }
        if(gsc.UnlockedItems.Count > 5)
        {
            ChangeOutfitGroup.SetActive(true);
        }
    }

    public void CheckPresentState()
    {
        // The present replaces the win group once its time has passed and more than 5 items are
        // unlocked.
        if(GameStateControl.getUnixTimestamp() >= gsc.presentAvailableTime && gsc.UnlockedItems.Count > 5)
        {
            PresentGroup.SetActive(true);
            WinGroup.SetActive(false);
        }
        else
        {
            PresentGroup.SetActive(false);
            WinGroup.SetActive(true);
        }
    }

    public void CheckTipState()
    {
        // Only forwards CheckState when the tip text is actually active in the scene.
        if (tipText.activeInHierarchy)
        {
            tipText.SendMessage("CheckState");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SwitchToText()
    {
        AndroidPromotion.SetActive(false);
        AdPromotion.SetActive(false);
        tipText.SetActive(true);
    }
}
