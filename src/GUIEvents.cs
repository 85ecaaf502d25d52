/*
 * Drives the end-of-run interface: it slides the game-over, inventory, achievement, checkpoint,
 * NGPanel, pachinko and pachinko-win panels on and off screen, fades the game-over panel, and
 * routes the player between the rating prompt, presents, rewards and the pachinko level. Display
 * and Leave methods only set paired fly-in and fly-out flags, enable objects and toggle buttons.
 * FixedUpdate then pushes each flagged panel's Rigidbody2D toward its target every physics step.
 * Start must run first, because it moves the panels off screen and records the offsets that
 * fly-out returns to. Delayed steps run through Invoke by method name, and actions on panels go
 * out through SendMessage.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GUIEvents : MonoBehaviour
{
    public AudioClip cashRegister;

    /// <summary>
    /// Each panel has a FlyIn and FlyOut pair that the methods below set to opposite values. A flag
    /// stays set after its panel arrives, so force keeps pulling the panel toward that target.
    /// </summary>
    bool gameOverPanelFlyOut = false;
    bool gameOverPanelFlyIn = false;
    bool inventoryPanelFlyIn = false;
    bool inventoryPanelFlyOut = false;
    bool pachinkoPanelFlyIn = false;
    bool pachinkoWinPanelFlyIn = false;
    bool pachinkoWinPanelFlyOut = false;
    bool pachinkoPanelFlyOut = false;
    bool checkpointPanelFlyIn = false;
    bool checkpointPanelFlyOut = false;
    bool achievementPanelFlyIn = false;
    bool achievementPanelFlyOut = false;
    bool NGPanelFlyIn = false;
    bool NGPanelFlyOut = false;
    /// <summary>
    /// Set true when the game-over or pachinko panel is shown, and cleared only when UnlockPachinko
    /// hides the pachinko panel.
    /// </summary>
    public bool panelsDisplayed = false;
    public bool paused = false;

    /// <summary>
    /// Opacity shared by every CanvasRenderer under gameOverPanel. FixedUpdate keeps it between 0
    /// and 1 in steps of 0.1.
    /// </summary>
    float gameOverPanelAlpha = 1f;

    /// <summary>
    /// Chooses what DisplayPachinkoWinGUI shows outside the Pachinko scene. Present and
    /// RatingReward are each used once and then reset to Advertisement.
    /// </summary>
    pachinkoMode pachMode;

    /// <summary>
    /// Multiplies the distance to target into the applied force. The pull is proportional to how
    /// far the panel still has to go.
    /// </summary>
    public float flyInSpeed = 10;

    /// <summary>
    /// Off-screen home offsets, measured after Start has moved the panels. Achievement and
    /// pachinko-win offsets are stored as this minus panel, so FixedUpdate subtracts them; the
    /// others are added.
    /// </summary>
    float originalAchievementHeightDifference, originalInventoryHeightDifference;
    float originalPachinkoWidthDifference, originalPachinkoWinWidthDifference, originalGameOverWidthDifference, originalCheckPointPanelHeightDifference;
    float originalNGPanelWidthDifference;

    public GameObject overlayCanvas;
    public GameObject modelFish;
    public GameObject scoreGroup;
    public GameObject starfishGroup;
    public Transform NGPanelTarget;
    public Transform checkPointTarget;
    public Transform pachinkoPanel;
    public Transform pachinkoWinPanel;
    public Transform gameOverPanel;
    public Transform inventoryPanel;
    public Transform checkpointPanel;
    public Transform achievementPanel;
    public Transform NGPanel;
    public Transform pausePanel;
    public PolaroidImage polaroid;
    public Button gambleButton;
    public GameObject gambleArrows;
    public Text gambleText;
    public Button gamblePachinkoButton;
    public Button gamblePachinkoWinButton;
    public Text scoreValueText, highScoreValueText;
    public Score score;
    public GameStateControl gsc;

    /// <summary>
    /// True only when the loaded level is Pachinko; UnlockPachinko clears it.
    /// </summary>
    public bool pachinkoLocked;

    void Start()
    {
        // Parks the game-over and pachinko panels 1.2 canvas widths to the right of this object so
        // they start out of view. NGPanel is parked the same way in the overlay canvas's local
        // space.
        gameOverPanel.position = new Vector3(transform.position.x + (GetComponent<RectTransform>().rect.width * 1.2f), gameOverPanel.position.y, gameOverPanel.position.z);
        pachinkoPanel.position = new Vector3(transform.position.x + (GetComponent<RectTransform>().rect.width * 1.2f), pachinkoPanel.position.y, pachinkoPanel.position.z);
        NGPanel.GetComponent<RectTransform>().localPosition = new Vector3((overlayCanvas.GetComponent<RectTransform>().rect.width * 1.2f), NGPanel.GetComponent<RectTransform>().localPosition.y, NGPanel.GetComponent<RectTransform>().localPosition.z);
        // Raises the checkpoint panel to three quarters of the overlay canvas height, above its
        // fly-in target.
        checkpointPanel.GetComponent<RectTransform>().localPosition = new Vector3(checkpointPanel.GetComponent<RectTransform>().localPosition.x, overlayCanvas.GetComponent<RectTransform>().rect.height * 0.75f, 0);

        // These differences must be taken after the moves above, so each fly-out sends its panel
        // back to the parked spot rather than its editor position.
        originalInventoryHeightDifference = inventoryPanel.transform.position.y - this.transform.position.y;
        originalAchievementHeightDifference = this.transform.position.y - achievementPanel.position.y;
        originalPachinkoWidthDifference = pachinkoPanel.transform.position.x - this.transform.position.x;
        originalGameOverWidthDifference = gameOverPanel.transform.position.x - this.transform.position.x;
        originalPachinkoWinWidthDifference = this.transform.position.x - pachinkoWinPanel.transform.position.x;
        originalCheckPointPanelHeightDifference = checkpointPanel.transform.position.y - this.transform.position.y;
        originalNGPanelWidthDifference = NGPanel.transform.position.x - overlayCanvas.transform.position.x;

        if (Application.loadedLevelName == "Pachinko")
        {
            pachinkoLocked = true;
        }
        else
        {
            pachinkoLocked = false;
        }
    }

    void FixedUpdate()
    {
        // Every branch applies a force of (target − position) × flyInSpeed on one axis. For
        // example, with target x 0, panel x 12 and speed 10, the force is 120 toward the target,
        // and it shrinks as the panel closes in. The exact-equality test only skips the call once
        // the panel sits exactly on target.
        if (NGPanelFlyIn)
        {
            if (NGPanel.GetComponent<RectTransform>().position.x != NGPanelTarget.position.x)
            {
                NGPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2(NGPanelTarget.position.x - NGPanel.GetComponent<RectTransform>().position.x, 0) * flyInSpeed);
            }
        }
        if (NGPanelFlyOut)
        {
            if (NGPanel.position.x != overlayCanvas.transform.position.x + originalNGPanelWidthDifference)
            {
                NGPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2((overlayCanvas.transform.position.x + originalNGPanelWidthDifference) - NGPanel.position.x, 0) * flyInSpeed);
            }
        }
        if (checkpointPanelFlyIn)
        {
            if (checkpointPanel.GetComponent<RectTransform>().position.y != checkPointTarget.position.y)
            {
                checkpointPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, checkPointTarget.position.y - checkpointPanel.GetComponent<RectTransform>().position.y) * flyInSpeed);
            }
        }
        if (checkpointPanelFlyOut)
        {
            if (checkpointPanel.position.y != this.transform.position.y + originalCheckPointPanelHeightDifference)
            {
                checkpointPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, (this.transform.position.y + originalCheckPointPanelHeightDifference) - checkpointPanel.position.y) * flyInSpeed);
            }
        }
        if (gameOverPanelFlyIn)
        {
            if (gameOverPanel.position.x != this.transform.position.x)
            {
                gameOverPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2(this.transform.position.x - gameOverPanel.position.x, 0) * flyInSpeed);
            }
        }
        if (gameOverPanelFlyOut)
        {
            if (gameOverPanel.position.x != this.transform.position.x + originalGameOverWidthDifference)
            {
                gameOverPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2((this.transform.position.x + originalGameOverWidthDifference) - gameOverPanel.position.x, 0) * flyInSpeed);
            }
        }
        if (pachinkoPanelFlyIn)
        {
            if (pachinkoPanel.position.x != this.transform.position.x)
            {
                pachinkoPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2(this.transform.position.x - pachinkoPanel.position.x, 0) * flyInSpeed);
            }
        }
        if (pachinkoWinPanelFlyIn)
        {
            if (pachinkoWinPanel.position.x != this.transform.position.x)
            {
                pachinkoWinPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2(this.transform.position.x - pachinkoWinPanel.position.x, 0) * flyInSpeed);
            }
        }
        if (pachinkoWinPanelFlyOut)
        {
            if (pachinkoWinPanel.position.x != this.transform.position.x - originalPachinkoWinWidthDifference)
            {
                pachinkoWinPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2((this.transform.position.x - originalPachinkoWinWidthDifference) - pachinkoWinPanel.position.x, 0) * flyInSpeed);
            }
        }
        if (pachinkoPanelFlyOut)
        {
            if (pachinkoPanel.position.x != this.transform.position.x + originalPachinkoWidthDifference)
            {
                pachinkoPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2((this.transform.position.x + originalPachinkoWidthDifference) - pachinkoPanel.position.x, 0) * flyInSpeed);
            }
        }
        if (inventoryPanelFlyIn)
        {
            if (inventoryPanel.position.y != this.transform.position.y)
            {
                inventoryPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, (this.transform.position.y) - inventoryPanel.position.y) * flyInSpeed);
            }
        }
        if (inventoryPanelFlyOut)
        {
            if (inventoryPanel.position.y != this.transform.position.y + originalInventoryHeightDifference)
            {
                inventoryPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, (this.transform.position.y + originalInventoryHeightDifference) - inventoryPanel.position.y) * flyInSpeed);
            }
        }
        // The achievement panel stops 5 units above this object's centre rather than on it.
        if (achievementPanelFlyIn)
        {
            if (achievementPanel.position.y != this.transform.position.y + 5)
            {
                achievementPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, (this.transform.position.y + 5) - achievementPanel.position.y) * flyInSpeed);
            }
        }
        if (achievementPanelFlyOut)
        {
            if (achievementPanel.position.y != this.transform.position.y - originalAchievementHeightDifference)
            {
                achievementPanel.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, (this.transform.position.y - originalAchievementHeightDifference) - achievementPanel.position.y) * flyInSpeed);
            }
        }
        // While the inventory or prize panel comes in, the game-over panel fades by 0.1 per
        // physics step, from 1 to 0 in ten steps.
        if (inventoryPanelFlyIn || pachinkoWinPanelFlyIn)
        {
            if (gameOverPanelAlpha > 0)
            {
                gameOverPanelAlpha = Mathf.Max(0, gameOverPanelAlpha - 0.1f);
                foreach (CanvasRenderer rend in gameOverPanel.GetComponentsInChildren<CanvasRenderer>())
                {
                    rend.SetAlpha(gameOverPanelAlpha);
                }
            }
        }
        // Brings it back while they leave; a flag that stays set after its panel has left gives way
        // to a panel flying in. && binds tighter than ||, so the alpha check applies only to the
        // prize-panel case; Mathf.Min still caps alpha at 1.
        else if (inventoryPanelFlyOut || pachinkoWinPanelFlyOut && gameOverPanelAlpha < 1)
        {
            gameOverPanelAlpha = Mathf.Min(1, gameOverPanelAlpha + 0.1f);
            foreach (CanvasRenderer rend in gameOverPanel.GetComponentsInChildren<CanvasRenderer>())
            {
                rend.SetAlpha(gameOverPanelAlpha);
            }
        }
    }

    /// <summary>
    /// Restarts the timers on each call, so a second achievement shown mid-display gets a fresh 5
    /// seconds. The panel is disabled 2 seconds after it starts flying out.
    /// </summary>
    public void DisplayNGAchievementGUI(BFAchievement ach)
    {
        NGPanel.gameObject.SetActive(true);
        NGPanel.GetComponent<NewGroundsPanel>().LoadAchievementDetails(ach);
        NGPanelFlyIn = true;
        NGPanelFlyOut = false;
        CancelInvoke("HideNGAchievementGUI");
        CancelInvoke("DeactivateNGAchievementGUI");
        Invoke("HideNGAchievementGUI", 5f);
        Invoke("DeactivateNGAchievementGUI", 7f);
    }

    public void HideNGAchievementGUI()
    {
        NGPanelFlyIn = false;
        NGPanelFlyOut = true;
    }

    public void DeactivateNGAchievementGUI()
    {
        NGPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the checkpoint banner and, 2 seconds later, relays DisplayNewStuff to the panel.
    /// Nothing here schedules HideCheckpointGUI.
    /// </summary>
    public void DisplayCheckpointGUI()
    {
        checkpointPanel.gameObject.SetActive(true);
        checkpointPanelFlyIn = true;
        checkpointPanelFlyOut = false;
        Invoke("DisplayNewStuff", 2f);
    }

    public void HideCheckpointGUI()
    {
        checkpointPanelFlyIn = false;
        checkpointPanelFlyOut = true;
    }

    public void DisplayNewStuff()
    {
        checkpointPanel.SendMessage("DisplayNewStuff");
    }

    /// <summary>
    /// The gamble button and its animation are enabled only when the starfish count covers the fee.
    /// For example, a fee of 50 with 49 starfish leaves it disabled.
    /// </summary>
    public void DisplayPachinkoGUI()
    {
        panelsDisplayed = true;
        pachinkoPanel.gameObject.SetActive(true);
        if (gsc.starfishCount >= gsc.gambleFee)
        {
            gamblePachinkoButton.interactable = true;
            gamblePachinkoButton.GetComponent<Animator>().enabled = true;
        }
        else
        {
            gamblePachinkoButton.interactable = false;
            gamblePachinkoButton.GetComponent<Animator>().enabled = false;
        }
        pachinkoPanelFlyIn = true;
    }

    /// <summary>
    /// Resets the death counter that DisplayRestartGUI checks before offering a present, then opens
    /// the win panel in Present mode.
    /// </summary>
    public void DisplayPresentGUI()
    {
        gsc.deathsSinceToDo = 0;
        pachMode = pachinkoMode.Present;
        DisplayPachinkoWinGUI();
    }

    public void DisplayPachinkoWinGUI()
    {
        // Turns off clicks on the overlay canvas while the win panel is up.
        overlayCanvas.GetComponent<GraphicRaycaster>().enabled = false;
        pachinkoWinPanel.gameObject.SetActive(true);
        // In the Pachinko scene the panel only needs its gamble button refreshed and activating.
        // Elsewhere the panel's content depends on pachMode.
        if(Application.loadedLevelName == "Pachinko")
        {
            if (gsc.starfishCount >= gsc.gambleFee)
            {
                gamblePachinkoWinButton.interactable = true;
            }
            else
            {
                gamblePachinkoWinButton.interactable = false;
            }
            pachinkoWinPanel.SendMessage("Activate");
        }
        else
        {
            switch (pachMode)
            {
                case pachinkoMode.Present:
                    // The present path sends no Activate message, unlike the other two.
                    pachinkoWinPanel.SendMessage("ShowPresent");
                    pachMode = pachinkoMode.Advertisement;
                    break;
                case pachinkoMode.RatingReward:
                    pachinkoWinPanel.SendMessage("ShowRatingReward");
                    pachinkoWinPanel.SendMessage("Activate");
                    pachMode = pachinkoMode.Advertisement;
                    break;
                default:
                    pachinkoWinPanel.SendMessage("ShowAdReward");
                    pachinkoWinPanel.SendMessage("Activate");
                    break;
            }
            // Forces each child canvas to sort on its own so the prize panel draws above the rest
            // of the interface.
            foreach (Canvas canvas in pachinkoWinPanel.GetComponentsInChildren<Canvas>())
            {
                canvas.overrideSorting = true;
            }
            // The game-over panel slides out with its buttons disabled. HidePachinkoWinGUI
            // reverses both steps.
            gameOverPanelFlyIn = false;
            gameOverPanelFlyOut = true;
            foreach (Button guiButton in gameOverPanel.GetComponentsInChildren<Button>())
            {
                guiButton.interactable = false;
            }
        }
        pachinkoWinPanelFlyIn = true;
        pachinkoWinPanelFlyOut = false;
    }

    /// <summary>
    /// Saves first, then sends the prize panel away and brings the game-over panel back. It tells
    /// the child GameOverPanel to recheck its present and tip groups, since a present may have just
    /// been claimed.
    /// </summary>
    public void HidePachinkoWinGUI()
    {
        gsc.Save();
        pachinkoWinPanelFlyIn = false;
        pachinkoWinPanelFlyOut = true;
        pachinkoWinPanel.GetComponent<PachinkoWin>().Deactivate();
        foreach (Button guiButton in gameOverPanel.GetComponentsInChildren<Button>())
        {
            guiButton.interactable = true;
        }
        UpdateGamblingButton();
        gameOverPanel.gameObject.SetActive(true);
        gameOverPanel.FindChild("GameOverPanel").SendMessage("CheckPresentState");
        gameOverPanel.FindChild("GameOverPanel").SendMessage("CheckTipState");
        gameOverPanelFlyOut = false;
        gameOverPanelFlyIn = true;
    }

    void UnlockPachinko()
    {
        // Ramfish and Eel objects are switched from kinematic to dynamic so physics can move them.
        // Objects without a Rigidbody2D are skipped.
        GameObject[] ramfish = GameObject.FindGameObjectsWithTag("Ramfish");
        foreach (GameObject ram in ramfish)
        {
            if (ram.GetComponent<Rigidbody2D>() != null)
            {
                ram.GetComponent<Rigidbody2D>().isKinematic = false;
            }
        }

        GameObject[] eels = GameObject.FindGameObjectsWithTag("Eel");
        foreach (GameObject eel in eels)
        {
            if (eel.GetComponent<Rigidbody2D>() != null)
            {
                eel.GetComponent<Rigidbody2D>().isKinematic = false;
            }
        }

        AudioSource.PlayClipAtPoint(cashRegister,Camera.main.transform.position,0.75f);

        // Pays the gamble fee, resets the death counter and saves before the pachinko panel slides
        // out. The panel is disabled 5 seconds later, after it has had time to leave.
        gsc.starfishCount = gsc.starfishCount - gsc.gambleFee;
        gsc.deathsSinceToDo = 0;
        gsc.Save();
        score.UpdateStarfishCount(true);
        pachinkoLocked = false;
        pachinkoPanelFlyIn = false;
        pachinkoPanelFlyOut = true;
        panelsDisplayed = false;
        Invoke("DeactivatePachinkoPanel", 5);
    }

    void DeactivatePachinkoPanel()
    {
        pachinkoPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Points the canvas at the current main camera and shows the inventory and model fish. It
    /// hides the score and starfish counters and swaps the game-over panel out while the inventory
    /// flies in.
    /// </summary>
    void DisplayInventory()
    {
        GetComponent<Canvas>().worldCamera = Camera.main;
        
        inventoryPanel.gameObject.SetActive(true);
        modelFish.SetActive(true);
        inventoryPanel.GetComponent<Rigidbody2D>().WakeUp();

        foreach (Button guiButton in gameOverPanel.GetComponentsInChildren<Button>())
        {
            guiButton.interactable = false;
        }

        scoreGroup.SetActive(false);
        starfishGroup.SetActive(false);

        inventoryPanelFlyIn = true;
        inventoryPanelFlyOut = false;
        gameOverPanelFlyIn = false;
        gameOverPanelFlyOut = true;
    }

    /// <summary>
    /// Same swap as DisplayInventory but for achievements. After 1 second, SignIn is relayed to the
    /// achievement panel.
    /// </summary>
    void DisplayAchievements()
    {
        GetComponent<Canvas>().worldCamera = Camera.main;

        achievementPanel.gameObject.SetActive(true);
        achievementPanel.GetComponent<Rigidbody2D>().WakeUp();

        foreach (Button guiButton in gameOverPanel.GetComponentsInChildren<Button>())
        {
            guiButton.interactable = false;
        }

        achievementPanelFlyIn = true;
        achievementPanelFlyOut = false;
        gameOverPanelFlyIn = false;
        gameOverPanelFlyOut = true;
        Invoke("AchievementSignIn", 1f);
    }

    /// <summary>
    /// Undoes DisplayInventory. The game-over buttons come back on, the gamble button is refreshed
    /// for the current balance, state is saved and the counters are shown again.
    /// </summary>
    void LeaveInventory()
    {
        inventoryPanel.GetComponent<Rigidbody2D>().WakeUp();

        inventoryPanelFlyIn = false;
        inventoryPanelFlyOut = true;
        
        foreach (Button guiButton in gameOverPanel.GetComponentsInChildren<Button>())
        {
            guiButton.interactable = true;
        }
        UpdateGamblingButton();

        gameOverPanelFlyIn = true;
        gameOverPanelFlyOut = false;

        gsc.Save();

        scoreGroup.SetActive(true);
        starfishGroup.SetActive(true);
    }

    /// <summary>
    /// Undoes DisplayAchievements and saves state before the game-over panel returns.
    /// </summary>
    void LeaveAchievements()
    {
        achievementPanel.GetComponent<Rigidbody2D>().WakeUp();

        gsc.Save();

        achievementPanelFlyIn = false;
        achievementPanelFlyOut = true;
        
        foreach (Button guiButton in gameOverPanel.GetComponentsInChildren<Button>())
        {
            guiButton.interactable = true;
        }

        UpdateGamblingButton();

        gameOverPanelFlyIn = true;
        gameOverPanelFlyOut = false;
    }

    /// <summary>
    /// Called at game over. The rating prompt wins first: with lastRatingDeaths 100 and no rating,
    /// it appears once numberOfDeaths reaches 175. In that case nothing else is shown until
    /// ProcessRatingResult runs.
    /// </summary>
    public void DisplayRestartGUI()
    {
        panelsDisplayed = true;

        if (gsc.numberOfDeaths >= gsc.lastRatingDeaths + 75 && !gsc.userHasRated)
        {
            NativeToolkit.RateApp("Rate Blowy Fish?",
                      "Please take a moment to rate Blowy Fish.",
                      "Rate Now",
                      "Maybe later",
                      "No, Thanks",
                      string.Empty,
                    ProcessRatingResult);
        }
        else
        {
            // A present is offered only when all three thresholds hold: currentPresentDelay under
            // 10, more than 5 deaths since deathsSinceToDo was reset, and more than 5 unlocked
            // items. Both branches count the death and save the score.
            if (gsc.currentPresentDelay < 10 && gsc.deathsSinceToDo > 5 && gsc.UnlockedItems.Count > 5)
            {
                score.IncreaseKill();
                score.SaveScore();
                DisplayPresentGUI();
            }
            else
            {
                overlayCanvas.GetComponent<GraphicRaycaster>().enabled = false;
                gameOverPanel.gameObject.SetActive(true);
                score.IncreaseKill();
                score.SaveScore();
                UpdateGamblingButton();
                gameOverPanel.GetComponent<Rigidbody2D>().WakeUp();
                gameOverPanelFlyIn = true;
            }
            // The polaroid snapshot is refreshed now and shown 1.5 seconds later.
            polaroid.UpdateImage();

            Invoke("ShowPolaroid", 1.5f);
        }
    }

    /// <summary>
    /// Results come back as strings; "0" and "2" stop future prompts, "1" postpones for another 75
    /// deaths, and only "2" grants the 100 starfish. Every branch except "2" re-enters
    /// DisplayRestartGUI, which now takes the non-rating path; "2" counts the death itself.
    /// </summary>
    void ProcessRatingResult(string result)
    {
        switch (result)
        {
            case "0":
                gsc.userHasRated = true;
                gsc.Save();
                DisplayRestartGUI();
                break;
            case "1":
                gsc.lastRatingDeaths = gsc.numberOfDeaths;
                gsc.Save();
                DisplayRestartGUI();
                break;
            // This branch does not call Save. The reward panel opens half a second later through
            // RewardForRating.
            case "2":
                gsc.userHasRated = true;
                gsc.starfishCount += 100;
                score.IncreaseKill();
                score.SaveScore();
                Invoke("RewardForRating", 0.5f);
                break;
            default:
                DisplayRestartGUI();
                break;
        }
    }

    /// <summary>
    /// Refreshes the starfish display and the gamble button with the 100-starfish bonus, then opens
    /// the win panel in RatingReward mode.
    /// </summary>
    void RewardForRating()
    {
        pachMode = pachinkoMode.RatingReward;
        score.UpdateStarfishCount(true);
        UpdateGamblingButton();
        DisplayPachinkoWinGUI();
    }

    void ShowPolaroid()
    {
        gameOverPanel.SendMessage("ShowPolaroid");
    }

    void ShowAd()
    {
        gsc.ShowAd();
    }

    public void SwitchToTipText()
    {
        gameOverPanel.FindChild("GameOverPanel").SendMessage("SwitchToText");
    }

    /// <summary>
    /// Shows the gamble button only when starfish cover the fee. Otherwise Random.Range(1, 3)
    /// returns 1 or 2, so the player sees either the shortfall or a countdown, each half the time.
    /// </summary>
    public void UpdateGamblingButton()
    {
        if (gsc.starfishCount >= gsc.gambleFee)
        {
            gambleArrows.SetActive(true);
            gambleText.text = "Unlock new items";
            gambleButton.interactable = true;
            gambleButton.GetComponent<Animator>().enabled = true;
            gambleButton.gameObject.SetActive(true);
        }
        else
        {
            gambleArrows.SetActive(false);
            gambleButton.interactable = false;
            if (Random.Range(1, 3) == 1)
            {
                gambleText.text = (gsc.gambleFee - gsc.starfishCount).ToString() + " more starfish required";
            }
            else
            {
                gambleText.text = "Next present: ";
                // With timeLeft 5400, FloorToInt(1.5) gives 1 h and CeilToInt(1800 / 60) gives 30
                // m, so the text reads "Next present: 1 h 30 m ".
                double timeLeft = gsc.presentAvailableTime - GameStateControl.getUnixTimestamp();
                gambleText.text = gambleText.text + Mathf.FloorToInt((float)timeLeft / 3600).ToString() + " h ";
                gambleText.text = gambleText.text + Mathf.CeilToInt(((float)timeLeft % 3600) / 60).ToString() + " m ";
            }
            gambleButton.GetComponent<Animator>().enabled = false;
            gambleButton.gameObject.SetActive(false);
        }
    }

    void StartGambling()
    {
        Application.LoadLevel("Pachinko");
    }

    /// <summary>
    /// Returns to Endless if GameStateControl recorded that as the last level; any other value goes
    /// to Main.
    /// </summary>
    void BackToMainGame()
    {
        if(GameStateControl.lastLoadedLevelName == "Endless")
        {
            Application.LoadLevel("Endless");
        }
        else
        {
            Application.LoadLevel("Main");
        }
    }

    void AchievementSignIn()
    {
        achievementPanel.SendMessage("SignIn");
    }

    /// <summary>
    /// Toggles pause. A time scale of 0 also stops FixedUpdate, so panels freeze in place until
    /// resumed. Opening the pause menu re-enables overlay clicks.
    /// </summary>
    public void pauseGame()
    {
        if(!paused)
        {
            overlayCanvas.GetComponent<GraphicRaycaster>().enabled = true;
            pausePanel.gameObject.SetActive(true);
            Time.timeScale = 0;
            paused = true;
        }
        else
        {
            pausePanel.gameObject.SetActive(false);
            Time.timeScale = 1;
            paused = false;
        }
    }

    /// <summary>
    /// Opens the app's store page, built from the bundle identifier.
    /// </summary>
    public void OpenPlayStore()
    {
        Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
    }
}
