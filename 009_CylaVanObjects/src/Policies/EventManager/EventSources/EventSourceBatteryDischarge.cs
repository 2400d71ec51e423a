/*
 * Sets up a battery trigger with two independent conditions: a percentage threshold and the device
 * low-battery flag. TestBatteryDischarged evaluates them. The settings are saved as an optional
 * version byte, the level and both flags.
 */
using System.ComponentModel;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceBatteryDischarge : EventSource
    {
        private const byte C_VERSION = 1;
        public EventSourceBatteryDischarge()
        {
        }

        public EventSourceBatteryDischarge(BinaryReader reader)
            : base(reader)
        {
        }

        public override EventSourceType SourceType
        {
            get { return EventSourceType.BatteryDischarge; }
        }

        [LocalDisplayName("/Property.Name.LowBatteryPhone")]
        public bool EnableBatteryLow { get; set; }

        [LocalDisplayName("/Property.Name.BatteryLevel"), LocalDescription("/Property.Descr.BatteryLevel")]
        public byte DischargeLevel { get; set; } = 15;

        [LocalDisplayName("/Property.Name.Discharge")]
        public bool EnableDischargeLevel { get; set; } = true;

        public override string Description
        {
            get
            {
                return base.Description + Properties.Resources.Prop_BatteryLevel + ": " +
                       DischargeLevel.ToString() + "%" + "; " + (EnableBatteryLow ? Properties.Resources.Text_IfBatteryLow : string.Empty);
            }
        }

        /// <summary>
        /// Проверяет что телефон разрядился.        
        /// </summary>
        /// <param name="batteryLevel"></param>
        /// <param name="batteryLow"></param>
        /// <returns></returns>
        public bool TestBatteryDischarged(byte batteryLevel, bool batteryLow)
        {
            // && binds tighter than ||, so either branch alone decides the result. A level of 0
            // with batteryLow set passes only when EnableBatteryLow is on. With DischargeLevel 15,
            // a level of 10 passes the threshold branch, while a level of 0 fails it because zero
            // is excluded.
            return EnableBatteryLow && batteryLevel == 0 && batteryLow || (EnableDischargeLevel && batteryLevel <= DischargeLevel && batteryLevel != 0);
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(DischargeLevel);
            writer.Write(EnableBatteryLow);
            writer.Write(EnableDischargeLevel);
        }

        protected override void deserialize(BinaryReader reader)
        {
            byte version = 0;
            // Whether a version byte is present depends on the base-class m_baseVersion; up to
            // base version 2 the payload starts directly with the level.
            if (m_baseVersion > 2)
                version = reader.ReadByte();

            DischargeLevel = reader.ReadByte();
            EnableBatteryLow = reader.ReadBoolean();
            // The third flag exists only from version 1 on. Older payloads leave
            // EnableDischargeLevel at its current value, which is true on a new instance.
            if (version > 0)
            {
                EnableDischargeLevel = reader.ReadBoolean();
            }
        }
    }
}
