/*
 * Status report from a call box, with weather readings, an alarm code, tamper and solar flags, and
 * battery charge, followed by a timestamp. parse reads them from the payload in a fixed order.
 * Serialize and Deserialize keep that same order after the base fields.
 */
using System.Globalization;
using System.IO;

namespace CylaVan.Objects.Map.SosCallBox
{
    public class InfoSt : BaseSosCallBoxIncoming
    {
        private float m_temperature;
        private byte m_humidity;
        private ushort m_pressure;
        /// <summary>
        /// Starts empty rather than null, so Serialize can write it even before any parse.
        /// </summary>
        private string m_alarmCode = string.Empty;
        private bool m_sabotage;
        private int m_stateOfCharge;
        private bool m_solarAlarm;

        public InfoSt(BinaryReader reader) : base(reader) { }
        public InfoSt(string boxNumber, string data) : base(boxNumber, data) { }

        public override string CommandType => "INFO";
        public override string CommandSubType => "ST";

        public float Temperature => m_temperature;
        public byte Humidity => m_humidity;
        public ushort Pressure => m_pressure;
        public string AlarmCode => m_alarmCode;
        public bool Sabotage => m_sabotage;
        public int StateOfCharge => m_stateOfCharge;
        public bool SolarAlarm => m_solarAlarm;

        protected override void parse(string text)
        {
            var pars = ValueCollection.Create(text, 8);

            // Temperature is divided by 10, so a raw 215 gives 21.5.
            m_temperature = (float)pars.NextFloat() / 10;
            m_humidity = pars.NextByte();
            m_pressure = pars.NextUShort();
            m_alarmCode = pars.NextString();
            // These flags are true only when the field is exactly "1"; any other text gives false.
            m_sabotage = pars.NextString() == "1";
            m_stateOfCharge = pars.NextInt();
            m_solarAlarm = pars.NextString() == "1";

            m_date = pars.NextTimestamp();
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(m_temperature);
            writer.Write(m_humidity);
            // Widths follow the field types: one byte for humidity, two for pressure and four for
            // charge, so Deserialize must read the same widths.
            writer.Write(m_pressure);
            writer.Write(m_alarmCode);
            writer.Write(m_sabotage);
            writer.Write(m_stateOfCharge);
            writer.Write(m_solarAlarm);
        }
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            m_temperature = reader.ReadSingle();
            m_humidity = reader.ReadByte();
            m_pressure = reader.ReadUInt16();
            m_alarmCode = reader.ReadString();
            m_sabotage = reader.ReadBoolean();
            m_stateOfCharge = reader.ReadInt32();
            m_solarAlarm = reader.ReadBoolean();
        }

        public override string ToString()
        {
            // The temperature is formatted with the current culture and any comma is replaced, so
            // a comma decimal separator shows as a dot. Humidity and pressure use the invariant
            // culture.
            return $"{base.ToString()} Temperature: {(m_temperature.ToString("0.0") + " °C").Replace(',', '.')}, Humidity: {m_humidity.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%"}, Pressure: {m_pressure.ToString(System.Globalization.CultureInfo.InvariantCulture) + "mgH"}, Alarm Code: {m_alarmCode}, Sabotage: {(m_sabotage ? 1 : 0)}, Battery: {m_stateOfCharge}%, Solar Panel: {(m_solarAlarm ? 1 : 0)}";
        }
    }
}
