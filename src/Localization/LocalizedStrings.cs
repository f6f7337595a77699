/*
 * A fixed table of localized texts that LocalizationManager.getLocalizedString reads, picking
 * index 0 or 1 by the system language.
 */
using System.Collections.Generic;

namespace Localization
{
    /// <summary>
    /// id → { English, Russian }.
    /// </summary>
    public static class LocalizedStrings
    {
        /// <summary>
        /// Every array needs both elements, because on a Russian system index 1 is read with no
        /// length check; an id missing here yields the caller's fallback instead.
        /// </summary>
        public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
        {
            { "14_cooldown", new[] { "Cooldown", "Перезарядка" } },
            { "14_ready", new[] { "Ready", "Готово" } },
            { "14_locked", new[] { "Locked", "Заблокировано" } },
            { "14_SW_unresearched", new[] { "Unresearched", "Не исследовано" } },
            { "14_SW_ReadyBuild", new[] { "Ready to build", "Можно строить" } },
            { "14_researching", new[] { "Researching", "Исследование" } },
            { "14_building", new[] { "Building", "Строительство" } },
            { "MC_API_Error_Duplicate", new[] { "This address is already subscribed", "Этот адрес уже подписан" } },
            { "MC_API_Error_Generic", new[] { "Something went wrong, please try again later", "Что-то пошло не так, попробуйте позже" } }
        };
    }
}
