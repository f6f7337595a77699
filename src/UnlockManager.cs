using CydaNix;

/// <summary>
/// Unlocks earned outside the game itself; each grant is saved at once.
/// </summary>
public class UnlockManager
{
    public const string KazahstanKey = "unlock_kazahstan";

    private static readonly UnlockManager _instance = new UnlockManager();
    public static UnlockManager Instance
    {
        get { return _instance; }
    }

    public void GrantAccessToKazahstan()
    {
        PlayerPrefsCommon.SetInt(KazahstanKey, 1);
        PlayerPrefsCommon.Save();
    }
}
