/// <summary>
/// What the super weapon manager's view may do to a HUD button.
/// </summary>
public interface IHUDButton
{
    void LockButton();
    void UnlockButton();
    void EnableButton();
    void DisableButton();
    void ShowProgressBar(float totalTime);
}
