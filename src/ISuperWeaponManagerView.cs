/// <summary>
/// The calls SuperWeaponManagerModel makes on its view.
/// </summary>
public interface ISuperWeaponManagerView
{
    void StartCoroutineKiller();
    void StartProgressDelay();
    void LockHudButton();
    void DisableHudButton();
    void UnlockHudButton();
    void ShowHudProgressbar(float totalTime);
    void SetHudButtonStatusLabel(string labelText);
    void EnableHudButton();
    void PreventControllerFromOverride();
}
