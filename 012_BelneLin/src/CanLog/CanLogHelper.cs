/*
 * Turns CAN log events into display text. For Security and CrashControl, GetFullDescription parses
 * the string into the matching flags enum, turns each set flag into a phrase, and joins the
 * phrases with commas. For other event types it keeps the raw value and wraps it with a label from
 * GetEventText and a unit from GetEventUnit. GetDescription and GetEventDescription build captions
 * from the same two lookups, without a value.
 */
using BelneLin.CanLog.SwiftV2.Enums;
using System;
using System.Text;

namespace BelneLin.CanLog
{
    public static class CanLogHelper
    {
        /// <summary>
        /// Example: Speed with "60" gives "Speed 60 km/h". For Security and CrashControl the label
        /// is empty, so only the decoded flag list is returned. An event type found in neither
        /// switch gets its enum name as label and an empty unit, so the text ends with a space.
        /// </summary>
        public static string GetFullDescription(CanLogEventTypes eventType, string value)
        {
            string text;
            if (eventType == CanLogEventTypes.Security)
            {
                // Text that does not parse decodes to 0, which produces an empty description.
                text = ParseCanLogSecurityStates(ParseCanLogSequrityStates(value));
            }
            else if (eventType == CanLogEventTypes.CrashControl)
            {
                text = ParseCanLogCrashControlStates(ParseCanLogCrashControlStates(value));
            }
            else
            {
                text = value;
            }
            // GetEventText is empty only for Security and CrashControl, so only those two skip the
            // label and unit.
            if (GetEventText(eventType).Length > 0)
            {
                return GetEventText(eventType) + " " + text + " " + GetEventUnit(eventType);
            }
            return text;
        }

        /// <summary>
        /// Gives the label plus unit without a value, for example "Fuel level %" for
        /// FuelLevelPrecents. The flag-based types return their enum name instead.
        /// </summary>
        public static string GetDescription(CanLogEventTypes eventType)
        {
            if (eventType == CanLogEventTypes.Security || eventType == CanLogEventTypes.CrashControl)
            {
                return eventType.ToString();
            }
            if (GetEventText(eventType).Length > 0)
            {
                return GetEventText(eventType) + " " + GetEventUnit(eventType);
            }
            return string.Empty;
        }

        /// <summary>
        /// Like GetDescription but without the unit, so FuelLevelPrecents and FuelLevelLiters both
        /// give "Fuel level".
        /// </summary>
        public static string GetEventDescription(CanLogEventTypes eventType)
        {
            if (eventType == CanLogEventTypes.Security || eventType == CanLogEventTypes.CrashControl)
            {
                return eventType.ToString();
            }
            if (GetEventText(eventType).Length > 0)
            {
                return GetEventText(eventType);
            }
            return string.Empty;
        }

        /// <summary>
        /// Types that are not listed fall back to their enum name, so Security and CrashControl are
        /// the only types with an empty label.
        /// </summary>
        public static string GetEventText(CanLogEventTypes value)
        {
            switch (value)
            {
                case CanLogEventTypes.Security:
                case CanLogEventTypes.CrashControl:
                    return string.Empty;
                case CanLogEventTypes.Odometer:
                    return "Odometer";
                case CanLogEventTypes.FuelLevelPrecents:
                    return "Fuel level";
                case CanLogEventTypes.FuelLevelLiters:
                    return "Fuel level";
                case CanLogEventTypes.FuelExpence:
                    return "Fuel expense";
                case CanLogEventTypes.MotorHours:
                    return "Engine lifetime";
                case CanLogEventTypes.Temperature:
                    return "Engine temperature";
                case CanLogEventTypes.Speed:
                    return "Speed";
                case CanLogEventTypes.Rpm:
                    return "Engine speed";
                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// Empty for Security, CrashControl and any type not listed.
        /// </summary>
        public static string GetEventUnit(CanLogEventTypes value)
        {
            switch (value)
            {
                case CanLogEventTypes.Odometer:
                    return "km";
                case CanLogEventTypes.FuelLevelPrecents:
                    return "%";
                case CanLogEventTypes.FuelLevelLiters:
                    return "L";
                case CanLogEventTypes.FuelExpence:
                    return "L";
                case CanLogEventTypes.MotorHours:
                    return "H";
                case CanLogEventTypes.Temperature:
                    return "°C";
                case CanLogEventTypes.Speed:
                    return "km/h";
                case CanLogEventTypes.Rpm:
                    return "rpm";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Enum.TryParse accepts a member name, a comma-separated list of names, or a numeric
        /// string. Anything else, including null, gives 0, meaning no flags.
        /// </summary>
        public static CanLogCrashControlStates ParseCanLogCrashControlStates(string value)
        {
            if (Enum.TryParse<CanLogCrashControlStates>(value, out var result))
            {
                return result;
            }
            return (CanLogCrashControlStates)0u;
        }

        /// <summary>
        /// Walks every defined member in the order Enum.GetValues returns, sorted by value. It adds
        /// the phrase for each member that shares a bit with value; a member whose value is 0 never
        /// matches.
        /// </summary>
        public static string ParseCanLogCrashControlStates(CanLogCrashControlStates value)
        {
            StringBuilder stringBuilder = new StringBuilder();
            Array values = Enum.GetValues(typeof(CanLogCrashControlStates));
            foreach (CanLogCrashControlStates item in values)
            {
                // Any shared bit counts, so a member spanning several bits is listed even when
                // only one of those bits is set.
                if ((value & item) != 0)
                {
                    stringBuilder.Append(LocalizeCanLogCrashControlStates(item) + ", ");
                }
            }
            // Cuts the ", " after the last phrase. For example, with CheckAbs and CheckEngine set,
            // the builder holds both phrases, each followed by ", ", and only the final separator
            // is removed. An empty builder stays empty.
            if (stringBuilder.Length > 2)
            {
                stringBuilder.Remove(stringBuilder.Length - 2, 2);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Maps a single flag to its display phrase. Any value not listed, including a combination
        /// of flags, falls back to its enum name.
        /// </summary>
        private static string LocalizeCanLogCrashControlStates(CanLogCrashControlStates value)
        {
            switch (value)
            {
                case CanLogCrashControlStates.AirConditioningIncluded:
                    return "Air conditioning included";
                case CanLogCrashControlStates.AirbagsError:
                    return "AIRBAG";
                case CanLogCrashControlStates.BeamHeadLigths:
                    return "Full beam headlights";
                case CanLogCrashControlStates.BrakesError:
                    return "Handbrake system";
                case CanLogCrashControlStates.CheckAbs:
                    return "ABS";
                case CanLogCrashControlStates.AccumulatorChargerError:
                    return "Battery charging";
                case CanLogCrashControlStates.CheckAirFilter:
                    return "Clogged air filter";
                case CanLogCrashControlStates.CheckBrakes:
                    return "Wear of brake pads";
                case CanLogCrashControlStates.CheckEngine:
                    return "CHECK ENGINE";
                case CanLogCrashControlStates.CheckLamps:
                    return "Lights failure";
                case CanLogCrashControlStates.CheckWeels:
                    return "Low tire pressure";
                case CanLogCrashControlStates.CruiseControl:
                    return "Cruise control";
                case CanLogCrashControlStates.EngineOverheat:
                    return "Coolant temperature / level";
                case CanLogCrashControlStates.EpcWarning:
                    return "Electronic Power Control";
                case CanLogCrashControlStates.Error:
                    return "STOP";
                case CanLogCrashControlStates.GlowPlugsOn:
                    return "Glow plug indicator";
                case CanLogCrashControlStates.HeadLigths:
                    return "Dipped headlights";
                case CanLogCrashControlStates.LeftSeatBelt:
                    return "Passenger’s seat belt";
                case CanLogCrashControlStates.LowFuleLevel:
                    return "Low fuel";
                case CanLogCrashControlStates.LowOilPressure:
                    return "Oil pressure / level";
                case CanLogCrashControlStates.ParkingLigths:
                    return "Parking lights";
                case CanLogCrashControlStates.ReadyToDrive:
                    return "Ready to drive";
                case CanLogCrashControlStates.RetarderAutomatic:
                    return "Retarder automatic";
                case CanLogCrashControlStates.RetarderManual:
                    return "Retarder manual";
                case CanLogCrashControlStates.RightSeatBelt:
                    return "Driver’s seat belt";
                case CanLogCrashControlStates.Warning:
                    return "Warning";
                case CanLogCrashControlStates.Esp:
                    return "ESP is off";
                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// Same parsing rule as ParseCanLogCrashControlStates: a failed parse gives 0 and therefore
        /// an empty list.
        /// </summary>
        public static CanLogSequrityStates ParseCanLogSequrityStates(string value)
        {
            if (Enum.TryParse<CanLogSequrityStates>(value, out var result))
            {
                return result;
            }
            return (CanLogSequrityStates)0u;
        }

        /// <summary>
        /// Same walk as the crash-control version, run over CanLogSequrityStates, with the same
        /// trim of the trailing separator.
        /// </summary>
        public static string ParseCanLogSecurityStates(CanLogSequrityStates value)
        {
            StringBuilder stringBuilder = new StringBuilder();
            Array values = Enum.GetValues(typeof(CanLogSequrityStates));
            foreach (CanLogSequrityStates item in values)
            {
                if ((value & item) != 0)
                {
                    stringBuilder.Append(LocalizeCanLogSecurityStates(item) + ", ");
                }
            }
            if (stringBuilder.Length > 2)
            {
                stringBuilder.Remove(stringBuilder.Length - 2, 2);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Maps a single flag to its display phrase; values not listed use their enum name.
        /// </summary>
        private static string LocalizeCanLogSecurityStates(CanLogSequrityStates value)
        {
            switch (value)
            {
                case CanLogSequrityStates.LockedRemote:
                    return "Car was closed by the factory's remote control";
                case CanLogSequrityStates.UnlockedRemote:
                    return "Car was opened by the factory's remote control";
                case CanLogSequrityStates.TrunkUnlockedRemote:
                    return "Trunk cover was opened by the factory's remote control";
                case CanLogSequrityStates.CarAlarmReinit:
                    return "Module has sent a rearming signal";
                case CanLogSequrityStates.Sleep:
                    return "CAN module goes to sleep mode";
                case CanLogSequrityStates.DriverDoorOpen:
                    return "Front left door opened";
                case CanLogSequrityStates.PassengerDoorsOpen:
                    return "Opened the passenger's door";
                case CanLogSequrityStates.TrunkOpen:
                    return "Trunk door opened";
                case CanLogSequrityStates.HoodOpen:
                    return "Engine cover opened";
                case CanLogSequrityStates.HandBrake:
                    return "Handbrake is actuated";
                case CanLogSequrityStates.FootBrake:
                    return "Footbrake is actuated";
                case CanLogSequrityStates.EngineWork:
                    return "Engine is working";
                case CanLogSequrityStates.HeaterWork:
                    return "Revers is on";
                case CanLogSequrityStates.EngineOn:
                    return "Ignition on";
                case CanLogSequrityStates.CarAlarm:
                    return "Factory-installed alarm system is actuated";
                case CanLogSequrityStates.CarAlarmOn:
                    return "Car closed by factory's remote control";
                case CanLogSequrityStates.EngineKey:
                    return "The key is in ignition lock";
                case CanLogSequrityStates.EngineStart:
                    return "Dynamic ignition on";
                case CanLogSequrityStates.FrontPassengerDoorOpen:
                    return "Front right door opened";
                case CanLogSequrityStates.RearPassengerDoorsOpen:
                    return "Opened the rear passenger door";
                default:
                    return value.ToString();
            }
        }
    }
}
