/*
 * Unity view for SuperWeaponManagerModel. It creates the model on first enable and is registered
 * as its view while enabled. It forwards the model's button requests to the "Do_NewSuperWeapon_"
 * HUD button, but only when the model is for a human player. It also runs the model's progress
 * timer, calling OnProgressDone after GetProgressTime, and stops running timers when the game
 * stops by raising a short-lived exit flag.
 */
using AI;
using UnityEngine;
using System.Collections;
using Models;

public class SuperWeaponManagerView : GameStatusListenerMonoBehaviour, ISuperWeaponManagerView, IObserver
{
    private SuperWeaponManagerModel model;

    private SuperWeaponController superWeaponController;
    private IHUDButton hudButton;

    private bool coroutineexit = false;


    void OnEnable()
    {
        // The model is created only once, so the same model survives being disabled and enabled
        // again.
        if (model == null)
            model = new SuperWeaponManagerModel();

        model.SetView(this);
        // The button is looked up by exact name on every enable; if no object has that name, this
        // fails with a null reference.
        superWeaponController = GameObject.Find("Do_NewSuperWeapon_").GetComponent<SuperWeaponController>();
        hudButton = superWeaponController;
    }

    void OnDisable()
    {
        // The view is detached while disabled, and OnEnable attaches it to the same model again.
        model.SetView(null);
    }

    #region IMonoBehaviour impl

    void Start()
    {
        SetupGameStatusListener();
    }

    #endregion

    #region IBasicView impl
    public SuperWeaponManagerModel GetModel()
    {
        return model;
    }

    #endregion

    #region ISuperWeaponManagerView impl

    public void StartCoroutineKiller()
    {
        StartCoroutine(CoroutineKiller());
    }

    public void StartProgressDelay()
    {
        StartCoroutine(ProgressDelay());
    }

    public void LockHudButton()
    {
        // For a non-human model, or with no button found, each of these button calls does nothing.
        if (model.IsHuman && hudButton != null) hudButton.LockButton();
    }

    public void DisableHudButton()
    {
        if (model.IsHuman && hudButton != null) hudButton.DisableButton();
    }

    public void UnlockHudButton()
    {
        if (model.IsHuman && hudButton != null) hudButton.UnlockButton();
    }

    public void ShowHudProgressbar(float totalTime)
    {
        if (model.IsHuman && hudButton != null) hudButton.ShowProgressBar(totalTime);
    }

    public void SetHudButtonStatusLabel(string labelText)
    {
        // The label is set through the concrete controller; hudButton serves only as the null
        // guard.
        if (model.IsHuman && hudButton != null) superWeaponController.SetButtonStatusLabel(labelText);
    }

    public void EnableHudButton()
    {
        if (model.IsHuman && hudButton != null) hudButton.EnableButton();
    }

    /// <summary>
    /// Prevents the controller's SuperWeaponUpdateEvent to mess around
    /// with the button (in case of researching the first SW.
    /// </summary>
    public void PreventControllerFromOverride()
    {
        // Unlike the button calls above, this has no IsHuman or null check.
        superWeaponController.StopOverride = true;
    }
    #endregion

    /// <summary>
    /// After the given progress time, the model's ProgressDone method is called.
    /// </summary>
    /// <returns>The delay.</returns>
    private IEnumerator ProgressDelay()
    {
        float progressTime = model.GetProgressTime();
        // The timer counts scaled frame time. For example, a progress time of 10 finishes after
        // about 10 scaled seconds, and the exit flag is checked before every frame wait.
        for (float time = 0f; time < progressTime; time += Time.deltaTime)
        {
            if (coroutineexit)
            {
                Debug.Log("coroutine is killed");
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        model.OnProgressDone();
    }

    private IEnumerator CoroutineKiller()
    {
        // A ProgressDelay started while this flag is up stops on its first check.
        // ProgressbarMenu's countdown behaves differently: it waits for the flag to drop.
        coroutineexit = true;
        yield return new WaitForSeconds(0.2f * Time.timeScale);
        coroutineexit = false;
    }

    public override void HandleGameStateStopped()
    {
        // When the game stops, running progress timers end without calling OnProgressDone.
        StartCoroutineKiller();
    }
}
