/*
 * Kinds of super weapon; NONE means an alliance has none assigned.
 */
namespace AI
{
    public enum SuperWeaponTypes
    {
        NONE,
        TSAR,
        COBALT,
        STEALTHBOMBER,
        SATELLITE,
        INFILTRATORS,
        IRONDOME
    }
}
