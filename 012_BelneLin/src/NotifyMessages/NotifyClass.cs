/*
 * Defines the notification categories as bit flags, each tied to a localized display text taken
 * from the Resources class.
 */
using GALVETIX.Localization;
using GALVETIX.Monitoring.Objects.MVVM.Enum;
using BelneLin.Properties;
using System;

namespace BelneLin.NotifyMessages
{
    /// <summary>
    /// Each member is a distinct bit, so categories combine: Telemetry | Location gives 0x000A.
    /// </summary>
    [Flags]
    public enum NotifyClass
    {
        /// <summary>
        /// The attribute names a Resources entry and the Resources type, from which the member's
        /// display text is looked up.
        /// </summary>
        [LocalizableDescription(nameof(Resources.Enum_NotifyClass_Registration), typeof(Resources))]
        Registration = 0x0001,
        [LocalizableDescription(nameof(Resources.Enum_NotifyClass_Telemetry), typeof(Resources))]
        Telemetry = 0x0002,
        [LocalizableDescription(nameof(Resources.Enum_NotifyClass_TextMessages), typeof(Resources))]
        TextMessages = 0x0004,
        [LocalizableDescription(nameof(Resources.Enum_NotifyClass_Location), typeof(Resources))]
        Location = 0x0008,
        [LocalizableDescription(nameof(Resources.Enum_NotifyClass_System), typeof(Resources))]
        System = 0x0010,
        [LocalizableDescription(nameof(Resources.Enum_NotifyClass_Voice), typeof(Resources))]
        Voice = 0x0020,
        [LocalizableDescription(nameof(Resources.Enum_NotifyClass_User), typeof(Resources))]
        User = 0x0040,
        [LocalizableDescription(nameof(Resources.Enum_NotifyClass_Data), typeof(Resources))]
        Data = 0x0080,
        /// <summary>
        /// The highest bit used is 0x0100; a new member would need 0x0200 to stay combinable.
        /// </summary>
        [LocalizableDescription(nameof(Resources.Enum_NotifyClass_OptionBoard), typeof(Resources))]
        OptionBoard = 0x0100,
    }
}
