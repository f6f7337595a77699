/*
 * HUD button for the highlight ability. It becomes available when the player's RECON tech branch
 * is at level 2 or higher, or when the tree reports HUDHighlightAvailable. A click raises the
 * static HighlightEvent, shows the cooldown label and starts the progress bar. The button
 * subscribes to the tree in InitAndStart and unsubscribes in Reset and OnDestroy.
 */
using System;
using AI;
using FirstStrike.Player;
using UnityEngine;


public class HighlightController : HUDButton
{
    #region static members
    /// <summary>
    /// Because the event is static, a subscriber hears clicks from any instance without holding a
    /// reference to one.
    /// </summary>
    public static event EventHandler HighlightEvent;
    #endregion

    private bool IsAvailable;
    private Controllers.HumanPlayerController playerController;
    // The tree subscribed to; Reset leaves it, as the player's alliance is cleared by then.
    private TechTree techTree;

    #region MonoBehaviour
    public override void Awake()
    {
        base.Awake();
        // The lookup happens in Awake, so a "Player1Control" object must already exist when this
        // button wakes.
        playerController = GameObject.Find("Player1Control").GetComponent<Controllers.HumanPlayerController>();
    }

    public void OnDestroy()
    {
        try
        {
            // Any failure along this lookup chain, such as a player without a model or an
            // alliance, is swallowed so that destruction can continue.
            playerController.GetHumanPlayer().Alliance.GetTechTree().TechTreeUpdateEvent -= HandleTechTreeUpdateEvent;
        }
        catch (Exception) { }
    }
    #endregion

    public override void InitAndStart()
    {
        base.InitAndStart();
        techTree = playerController.GetHumanPlayer().Alliance.GetTechTree();
        techTree.TechTreeUpdateEvent += HandleTechTreeUpdateEvent;

        // Checking the level here covers research done before the subscription; later upgrades
        // arrive through the event. Levels 0 and 1 lock the button, and level 2 or above makes it
        // ready.
        IsAvailable = techTree.GetLevel(AI.TechTree.Branches.RECON) >= 2;
        UpdateButtonState();
    }

    public override void Reset()
    {
        IsAvailable = false;
        // Removing a handler that was never added has no effect, so Reset is harmless before
        // InitAndStart.
        if (techTree != null) techTree.TechTreeUpdateEvent -= HandleTechTreeUpdateEvent;
        base.Reset();
    }

    protected override void OnClick()
    {
        base.OnClick();

        if (HighlightEvent != null) HighlightEvent(this, new EventArgs());

        statusText.text = Localization.LocalizationManager.getLocalizedString("14_cooldown", "---");
        statusText.CheckOverset();
        statusText.Commit();

        // The click shows the progress bar with a total time of 60.
        ShowProgressBar(60f);
    }

    private void HandleTechTreeUpdateEvent(object sender, TechTreeUpdateArgs e)
    {
        // Other update types leave availability unchanged but still refresh the button. Once
        // availability is true, only Reset makes it false again.
        if (e.Type == TechTreeUpdateArgs.UpdateTypes.HUDHighlightAvailable)
            IsAvailable = true;

        UpdateButtonState();
    }

    protected override void UpdateButtonState()
    {
        if (IsAvailable)
        {
            statusText.text = Localization.LocalizationManager.getLocalizedString("14_ready", "---");
            statusText.CheckOverset();
            statusText.Commit();
            UnlockButton();
            EnableButton();
        }
        else
        {
            LockButton();
            DisableButton();
            statusText.text = Localization.LocalizationManager.getLocalizedString("14_locked", "---");
            statusText.CheckOverset();
            statusText.Commit();
        }
    }
}
