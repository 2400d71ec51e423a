/*
 * Describes a battery-discharge trigger and decides whether a battery reading fires it.
 * TestBatteryDischarged combines two separately enabled conditions: a zero level with the
 * low-battery signal, and a level at or below DischargeLevel. serialize and deserialize store
 * these settings after a version byte.
 */
using System.IO;
using CylaVan.Objects.Properties;

namespace CylaVan.Objects.Policy.EventManager.EventSources
{
    public class EventSourceBatteryDischarge : EventSource
    {
        #region Constants

        private const byte C_VERSION = 1;

        #endregion

        #region EventSource methods

        public override EventSourceType SourceType
        {
            get
            {
                return EventSourceType.BatteryDischarge;
            }
        }

        public bool EnableBatteryLow { get; set; }

        /// <summary>
        /// Percentage threshold used by TestBatteryDischarged and shown in Description; the default
        /// is 15.
        /// </summary>
        public byte DischargeLevel { get; set; } = 15;

        public bool EnableDischargeLevel { get; set; } = true;

        #endregion

        #region Public constructors and destructor

        public EventSourceBatteryDischarge()
        {
        }

        public EventSourceBatteryDischarge(BinaryReader reader)
            : base(reader)
        {
        }

        #endregion

        #region EventSource methods

        public override string Description
        {
            get
            {
                // When EnableBatteryLow is false the last part is empty, so the text ends with "%;
                // ".
                return string.Format("{0}{1}: {2}%; {3}", 
                    base.Description,
                    Resources.Prop_BatteryLevel,
                    DischargeLevel,
                    EnableBatteryLow ? Resources.Text_IfBatteryLow : string.Empty);
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so these are two separate tests. With DischargeLevel
        /// 15, level 10 fires when EnableDischargeLevel is set. Level 0 never passes the threshold
        /// test; it fires only when EnableBatteryLow is set and batteryLow is true.
        /// </summary>
        public bool TestBatteryDischarged(byte batteryLevel, bool batteryLow)
        {
            return
                EnableBatteryLow && batteryLevel == 0 && batteryLow ||
                EnableDischargeLevel && batteryLevel <= DischargeLevel && batteryLevel != 0;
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

            // The version byte is present only when m_baseVersion exceeds 2; otherwise version
            // stays 0.
            if (m_baseVersion > 2)
            {
                version = reader.ReadByte();
            }

            DischargeLevel = reader.ReadByte();

            EnableBatteryLow = reader.ReadBoolean();

            // EnableDischargeLevel is read only for payload version 1 or later, so older data
            // keeps the default of true.
            if (version > 0)
            {
                EnableDischargeLevel = reader.ReadBoolean();
            }
        }

        #endregion
    }
}
