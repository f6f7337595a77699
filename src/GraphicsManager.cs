/*
 * Gives access to the scene's weapon prefabs through a static instance that Awake sets, so
 * Instance is null until this object wakes. Rocket prefabs are looked up by casting the weapon
 * type to an array index, and aircraft by super weapon type.
 */
using AI;
using UnityEngine;

/// <summary>
/// Holds the weapon prefabs set in the scene and the parent of flying rockets.
/// </summary>
public class GraphicsManager : MonoBehaviour
{
    private static GraphicsManager _instance;
    public static GraphicsManager Instance
    {
        get { return _instance; }
    }

    #region prefabs
    // Rocket prefabs indexed by Weapon.WeaponType (Cruise, IRBM, ICBM, TSAR, Stealth, Cobalt).
    public GameObject[] basicRockets;
    public GameObject[] advancedRockets;
    public GameObject[] dummyRockets;
    public GameObject InterceptRocket;
    public GameObject AdvancedInterceptRocket;
    public GameObject stealthBomber;
    public GameObject satellite;
    public GameObject paratrooper;
    #endregion

    /// <summary>
    /// Launched aircraft holders are placed under this transform.
    /// </summary>
    public Transform IntroRocket;

    void Awake()
    {
        _instance = this;
    }

    public GameObject BasicRocket(Weapon.WeaponType type)
    {
        // The enum value is the index, so a type past the end of the array throws
        // IndexOutOfRangeException.
        return basicRockets[(int)type];
    }

    public GameObject AdvancedRocket(Weapon.WeaponType type)
    {
        return advancedRockets[(int)type];
    }

    /// <summary>
    /// Dummy rockets take a plain int index instead of a weapon type.
    /// </summary>
    public GameObject DummyRocket(int type)
    {
        return dummyRockets[type];
    }

    public GameObject Aircraft(SuperWeaponTypes type)
    {
        switch (type)
        {
            case SuperWeaponTypes.STEALTHBOMBER:
                return stealthBomber;
            case SuperWeaponTypes.SATELLITE:
                return satellite;
            case SuperWeaponTypes.INFILTRATORS:
                return paratrooper;
            // NONE, TSAR, COBALT and IRONDOME have no aircraft and return null.
            default:
                return null;
        }
    }
}
