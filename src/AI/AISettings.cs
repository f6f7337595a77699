using System.Collections.Generic;

namespace AI
{
    /// <summary>
    /// Timings of the AI and the super weapons, in seconds.
    /// </summary>
    public class AISettings
    {
        public static readonly Dictionary<SuperWeaponTypes, float> TIME_TO_RESEARCH_SUPERWEAPON = new Dictionary<SuperWeaponTypes, float>
        {
            { SuperWeaponTypes.TSAR, 60f }, { SuperWeaponTypes.COBALT, 50f }, { SuperWeaponTypes.STEALTHBOMBER, 40f },
            { SuperWeaponTypes.SATELLITE, 45f }, { SuperWeaponTypes.INFILTRATORS, 40f }, { SuperWeaponTypes.IRONDOME, 30f }
        };

        public static readonly Dictionary<SuperWeaponTypes, float> TIME_TO_BUILD_SUPERWEAPON = new Dictionary<SuperWeaponTypes, float>
        {
            { SuperWeaponTypes.TSAR, 30f }, { SuperWeaponTypes.COBALT, 25f }, { SuperWeaponTypes.STEALTHBOMBER, 20f },
            { SuperWeaponTypes.SATELLITE, 20f }, { SuperWeaponTypes.INFILTRATORS, 20f }, { SuperWeaponTypes.IRONDOME, 15f }
        };

        // Seconds between two turns of a computer player.
        public const float CPU_ACT_INTERVAL = 10f;

        // How armed the agent currently is; General sets it after a turn without a missile launch.
        public float ArmCurrent = 0f;
    }
}
