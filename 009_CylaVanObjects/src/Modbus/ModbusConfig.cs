/*
 * Holds the settings of one Modbus connection: enabled flag, identifying GUID, port, slave id,
 * remote address, mode, behavior, parallel flag and a clamped polling interval. It moves these
 * settings to and from a binary stream, XML attributes, and database command parameters or rows.
 * The binary and database methods run under LockManager.Lock on the instance, while the XML
 * methods take no lock. The polling interval has no database column of its own: it is written as
 * text into the description parameter and read back from the description column with a regular
 * expression.
 */
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;

namespace CylaVan.Objects.Modbus
{
    public class ModbusConfig : ObjectBase
    {
        /// <summary>
        /// Bounds applied by the PollingInterval setter, in milliseconds.
        /// </summary>
        public const int C_MIN_POLLING_INTERVAL_MS = 100;
        public const int C_MAX_POLLING_INTERVAL_MS = 10_000;

        public override ObjectType ObjectType => ObjectType.ModbusConfig;

        public bool Enabled { get; set; } = true;
        Guid m_guid = Guid.Empty;
        public int Port { get; set; } = 502;
        public byte SlaveId { get; set; } = 1;
        public IPAddress RemoteAddress { get; set; } = IPAddress.Loopback;
        public ModbusMode Mode { get; set; } = ModbusMode.Slave;
        /// <summary>
        /// Backing field for PollingInterval; the two-second default lies inside the clamp range.
        /// </summary>
        TimeSpan m_pollingInterval = TimeSpan.FromSeconds(2);

        /// <summary>
        /// A new instance gets a fresh GUID, whereas the reader constructors take it from the
        /// stored data.
        /// </summary>
        public ModbusConfig()
        {
            m_guid = Guid.NewGuid();
        }

        public ModbusConfig(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public ModbusConfig(DbDataReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// The setter is private, so outside code cannot change the identity after loading.
        /// </summary>
        public Guid guid
        {
            get { return m_guid; }
            private set { m_guid = value; }
        }

        public ModbusBehavior ModbusBehavior { get; set; }
        public bool Status { get; set; }
        public bool IsParallel { get; set; }

        public TimeSpan PollingInterval
        {
            get { return m_pollingInterval; }
            set
            {
                // Out-of-range values are clamped rather than rejected, so 50 ms becomes 100 ms
                // and 20 s becomes 10 s.
                if (value.TotalMilliseconds < C_MIN_POLLING_INTERVAL_MS)
                {
                    m_pollingInterval = TimeSpan.FromMilliseconds(C_MIN_POLLING_INTERVAL_MS);
                }
                else if (value.TotalMilliseconds > C_MAX_POLLING_INTERVAL_MS)
                {
                    m_pollingInterval = TimeSpan.FromMilliseconds(C_MAX_POLLING_INTERVAL_MS);
                }
                else
                {
                    m_pollingInterval = value;
                }
            }
        }

        public override string ToString() => Name;

        /// <summary>
        /// Field order here must match Deserialize(BinaryReader) exactly, because the stream
        /// carries no field names; a new field has to go at the same position in both.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write(Enabled);
                // The GUID is written as its 16 raw bytes, which Deserialize reads back with
                // ReadBytes(16).
                writer.Write(m_guid.ToByteArray());
                writer.Write(Port);
                writer.Write(SlaveId);
                SerializeHelper.SerializeIPAddress(writer, RemoteAddress);
                // Behavior and mode each take one byte on the stream.
                writer.Write((byte)ModbusBehavior);
                writer.Write((byte)Mode);
                writer.Write(Status);
                writer.Write(IsParallel);
                // Stored as ticks; on reading, the value passes through the setter again, so an
                // out-of-range stored value is clamped on load.
                writer.Write(PollingInterval.Ticks);
            } // lock
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                Enabled = reader.ReadBoolean();
                m_guid = new Guid(reader.ReadBytes(16));
                Port = reader.ReadInt32();
                SlaveId = reader.ReadByte();
                RemoteAddress = SerializeHelper.DeserializeIPAddress(reader);
                ModbusBehavior = (ModbusBehavior)reader.ReadByte();
                Mode = (ModbusMode)reader.ReadByte();
                Status = reader.ReadBoolean();
                IsParallel = reader.ReadBoolean();
                PollingInterval = new TimeSpan(reader.ReadInt64());
            } // lock
        }

        /// <summary>
        /// Appends attributes to an existing element; the polling interval and Status are not
        /// written, so they are not part of the XML form.
        /// </summary>
        public void SerializeXml(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "UID", ID);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "id", guid.ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "enabled", Enabled);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "name", Name);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "port", Port);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "slaveId", SlaveId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "remoteAddress", RemoteAddress.ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "behavior", ModbusBehavior.ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "mode", Mode.ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "description", Description);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "isParallel", IsParallel);
        }

        public void DeserializeXml(XmlElement node)
        {
            // A missing or unparsable numeric or text attribute leaves the current value in place,
            // except for the GUID and the boolean flags below.
            ID = int.TryParse(XmlHelper.GetAttributeValue(node, "UID"), out int id) ? id : ID;
            string guid = XmlHelper.GetAttributeValue(node, "id", string.Empty);
            // A missing or malformed id yields a brand-new GUID rather than keeping the current
            // one.
            m_guid = Guid.TryParse(guid, out Guid outGuid) ? outGuid : Guid.NewGuid();
            // Boolean flags become false when the attribute is missing or unparsable, because a
            // failed TryParse short-circuits the &&.
            Enabled = bool.TryParse(XmlHelper.GetAttributeValue(node, "enabled"), out bool enabled) && enabled;
            Name = XmlHelper.GetAttributeValue(node, "name", Name);
            Port = int.TryParse(XmlHelper.GetAttributeValue(node, "port"), out int port) ? port : Port;
            SlaveId = byte.TryParse(XmlHelper.GetAttributeValue(node, "slaveId"), out byte slaveId) ? slaveId : SlaveId;

            string remoteAddress = XmlHelper.GetAttributeValue(node, "remoteAddress", RemoteAddress.ToString());
            RemoteAddress = IPAddress.TryParse(remoteAddress, out IPAddress outAddress) ? outAddress : RemoteAddress;

            // The current value's text is passed as the fallback, so a missing attribute parses
            // back to the value already held.
            if (Enum.TryParse(XmlHelper.GetAttributeValue(node, "behavior", ModbusBehavior.ToString()), out ModbusBehavior behavior))
            {
                ModbusBehavior = behavior;
            }
            if (Enum.TryParse(XmlHelper.GetAttributeValue(node, "mode", Mode.ToString()), out ModbusMode mode))
            {
                Mode = mode;
            }
            Description = XmlHelper.GetAttributeValue(node, "description", Description);
            IsParallel = bool.TryParse(XmlHelper.GetAttributeValue(node, "isParallel"), out bool isParallel) && isParallel;
        }

        /// <summary>
        /// RemoveParameters clears parameters left from an earlier use, so the same command object
        /// can be filled again for each record.
        /// </summary>
        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                cmd.RemoveParameters();

                cmd.AddParameter("id", ID);
                // dismissed and localIP are written as constants, not taken from this object.
                cmd.AddParameter("dismissed", 0);
                cmd.AddParameter("enabled", Enabled);
                cmd.AddParameter("name", Name);
                // The description parameter carries the polling interval (for example "Polling:
                // 2000") instead of the Description property.
                cmd.AddParameter("description", serializeDescription());
                cmd.AddParameter("guid", guid.ToString());
                cmd.AddParameter("localIP", string.Empty);
                cmd.AddParameter("remoteIP", RemoteAddress.ToString());
                cmd.AddParameter("port", Port);
                cmd.AddParameter("slaveId", SlaveId);
                cmd.AddParameter("modbusMode", (int)Mode);
                // Cast through byte so the stored integer matches the one-byte enum value that the
                // reader narrows back with (byte).
                cmd.AddParameter("modbusBehavior", (int)(byte)ModbusBehavior);
                cmd.AddParameter("isParallel", IsParallel);
            }
        }

        /// <summary>
        /// Columns are looked up by name; a missing column makes GetOrdinal throw.
        /// </summary>
        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                Enabled = reader.GetBoolean(reader.GetOrdinal("enabled"));
                Name = reader.GetString(reader.GetOrdinal("name"));
                Description = reader.GetString(reader.GetOrdinal("description"));
                // The description column text is assigned to Description first and then parsed for
                // the polling interval.
                deserializeDescription(Description);

                // new Guid(string) throws on a malformed guid column, unlike the XML path, which
                // substitutes a new GUID.
                guid = new Guid(reader.GetString(reader.GetOrdinal("guid")));
                IPAddress.TryParse(reader.GetString(reader.GetOrdinal("remoteIP")), out IPAddress addr);
                // TryParse leaves addr null on failure; in that case, or when it equals
                // IPAddress.None, the current address (loopback by default) is kept.
                RemoteAddress = addr == null || addr.Equals(IPAddress.None) ? RemoteAddress : addr;
                Port = reader.GetInt32(reader.GetOrdinal("port"));
                SlaveId = (byte)reader.GetInt32(reader.GetOrdinal("slaveId"));
                Mode = (ModbusMode)reader.GetInt32(reader.GetOrdinal("modbusMode"));
                ModbusBehavior = (ModbusBehavior)(byte)reader.GetInt32(reader.GetOrdinal("modbusBehavior"));
                IsParallel = reader.GetBoolean(reader.GetOrdinal("isParallel"));
            }
        }

        /// <summary>
        /// Produces the text that deserializeDescription matches, so the two formats must stay in
        /// step.
        /// </summary>
        string serializeDescription()
        {
            return $"Polling: {PollingInterval.TotalMilliseconds}";
        }

        void deserializeDescription(string description)
        {
            if (string.IsNullOrEmpty(description))
            {
                return;
            }

            // The lookbehind requires the exact prefix "Polling: " and captures the digit run
            // after it, so "Polling: 1500.5" yields 1500 and drops the fraction.
            Regex pattern = new Regex(@"(?<=Polling: )(\d)+");
            Match m = pattern.Match(description);

            // A digit run too long for int fails TryParse and leaves the interval unchanged; a
            // parsed value still goes through the setter's clamp.
            if (m.Success && int.TryParse(m.Value, out int interval))
            {
                PollingInterval = TimeSpan.FromMilliseconds(interval);
            }
        }
    }
}
