/*
 * Power report from a call box, holding battery, load and solar readings. The payload is read as
 * nine scaled numbers followed by a timestamp, and the already-scaled values are serialized as
 * floats after the base fields.
 */
using System.IO;

namespace CylaVan.Objects.Map.SosCallBox
{
    public class InfoPw : BaseSosCallBoxIncoming
    {
        /// <summary>
        /// The battery, load and solar groups each hold a voltage, a current and a power, already
        /// divided down from the wire values.
        /// </summary>
        private float m_batteryVoltage;
        private float m_batteryCurrent;
        private float m_batteryPower;
        private float m_loadVoltage;
        private float m_loadCurrent;
        private float m_loadPower;
        private float m_solarVoltage;
        private float m_solarCurrent;
        private float m_solarPower;

        public InfoPw(BinaryReader reader) : base(reader) { }
        public InfoPw(string boxNumber, string data) : base(boxNumber, data) { }

        public override string CommandType => "INFO";
        public override string CommandSubType => "PW";

        public float BatteryVoltage => m_batteryVoltage;
        public float BatteryCurrent => m_batteryCurrent;
        public float BatteryPower => m_batteryPower;
        public float LoadVoltage => m_loadVoltage;
        public float LoadCurrent => m_loadCurrent;
        public float LoadPower => m_loadPower;
        public float SolarVoltage => m_solarVoltage;
        public float SolarCurrent => m_solarCurrent;
        public float SolarPower => m_solarPower;

        protected override void parse(string text)
        {
            var pars = ValueCollection.Create(text, 10);

            // Voltages and powers are divided by 10 and currents by 100. For example, a raw
            // voltage of 125 becomes 12.5 and a raw current of 340 becomes 3.4.
            m_batteryVoltage = (float)pars.NextFloat() / 10;
            m_batteryCurrent = (float)pars.NextFloat() / 100;
            m_batteryPower = (float)pars.NextFloat() / 10;
            m_loadVoltage = (float)pars.NextFloat() / 10;
            m_loadCurrent = (float)pars.NextFloat() / 100;
            m_loadPower = (float)pars.NextFloat() / 10;
            m_solarVoltage = (float)pars.NextFloat() / 10;
            m_solarCurrent = (float)pars.NextFloat() / 100;
            m_solarPower = (float)pars.NextFloat() / 10;

            // The timestamp follows the nine readings, so the order of the NextFloat calls must
            // match the device payload.
            m_date = pars.NextTimestamp();
        }

        /// <summary>
        /// The field order here must match Deserialize exactly, since the values carry no markers;
        /// both Update and the binary Create depend on this round trip.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(m_batteryVoltage);
            writer.Write(m_batteryCurrent);
            writer.Write(m_batteryPower);
            writer.Write(m_loadVoltage);
            writer.Write(m_loadCurrent);
            writer.Write(m_loadPower);
            writer.Write(m_solarVoltage);
            writer.Write(m_solarCurrent);
            writer.Write(m_solarPower);
        }
        /// <summary>
        /// Reads the values already scaled, so no division is repeated.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            m_batteryVoltage = reader.ReadSingle();
            m_batteryCurrent = reader.ReadSingle();
            m_batteryPower = reader.ReadSingle();
            m_loadVoltage = reader.ReadSingle();
            m_loadCurrent = reader.ReadSingle();
            m_loadPower = reader.ReadSingle();
            m_solarVoltage = reader.ReadSingle();
            m_solarCurrent = reader.ReadSingle();
            m_solarPower = reader.ReadSingle();
        }

        public override string ToString()
        {
            return $"{base.ToString()} Battery Voltage: {m_batteryVoltage}, Batter Current: {m_batteryCurrent}, Load Voltage: {m_loadVoltage}, Load Current: {m_loadCurrent}, Solar Voltage: {m_solarVoltage}, Solar Current: {m_solarCurrent}";
        }
    }
}
