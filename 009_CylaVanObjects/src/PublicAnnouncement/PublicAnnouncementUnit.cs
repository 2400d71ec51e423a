/*
 * A public announcement unit with its network endpoint, radio link settings, update intervals,
 * enable flag and status flags. It is written to a binary stream with the network address as an
 * optional part, and to and from a database row whose columns cover identity, endpoint, radio and
 * interval settings but not IsEnabled or Status. Each property with a backing field raises
 * PropertyChanged when set, also during deserialization, since both readers assign through the
 * setters. Two static helpers convert between the plain ID and a transport ID that has bits 29 and
 * 30 set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Net;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Logger;
using BelneLin.Status;

namespace CylaVan.Objects.PublicAnnouncement
{
    public class PublicAnnouncementUnit : ObjectBase, INotifyPropertyChanged
    {
        #region Properties 

        private int m_externID;
        public int ExternID
        {
            get => m_externID;
            set
            {
                m_externID = value;
                OnPropertyChanged(nameof(ExternID));
            }
        }
        /// <summary>
        /// Each new unit gets a fresh Guid; both deserializers replace it with the stored one.
        /// </summary>
        private Guid m_PlcGuid = Guid.NewGuid();
        public Guid PlcGuid
        {
            get => m_PlcGuid;
            set
            {
                m_PlcGuid = value;
                OnPropertyChanged(nameof(PlcGuid));
            }
        }

        private bool m_IsEnabled = true;
        public bool IsEnabled
        {
            get => m_IsEnabled;
            set
            {
                m_IsEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        private AnnouncementUnitStatus m_Status;
        public AnnouncementUnitStatus Status
        {
            get => m_Status;
            set
            {
                m_Status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        private int m_port = 8002;
        public int Port
        {
            get => m_port;
            set
            {
                m_port = value;
                OnPropertyChanged(nameof(Port));
            }
        }

        /// <summary>
        /// Null means the unit has no network address; both serializers handle that case
        /// separately.
        /// </summary>
        private IPAddress m_remoteAddress;
        public IPAddress RemoteAddress
        {
            get => m_remoteAddress;
            set
            {
                m_remoteAddress = value;
                OnPropertyChanged(nameof(RemoteAddress));
            }
        }

        private int m_radioID = -1;
        public int RadioID
        {
            get => m_radioID;
            set
            {
                m_radioID = value;
                OnPropertyChanged(nameof(RadioID));
            }
        }

        private int m_IpUpdateInterval = 3;
        public int IpUpdateInterval
        {
            get => m_IpUpdateInterval;
            set
            {
                m_IpUpdateInterval = value;
                OnPropertyChanged(nameof(IpUpdateInterval));
            }
        }
     
        private int m_RadioUpdateInterval = 30;
        public int RadioUpdateInterval
        {
            get => m_RadioUpdateInterval;
            set
            {
                m_RadioUpdateInterval = value;
                OnPropertyChanged(nameof(RadioUpdateInterval));
            }
        }

        /// <summary>
        /// Unlike the other settings, this property raises no PropertyChanged when set.
        /// </summary>
        public AnnouncementRadioConnectionTypes RadioConnectionType { get; set; }

        /// <summary>
        /// True when the RadioMisconfiguration bit is among the Status flags, whatever other bits
        /// are set.
        /// </summary>
        public bool RadioMisconfiguration => (Status & AnnouncementUnitStatus.RadioMisconfiguration) != 0;
        #endregion

        public static int GetIdFromTransportId(int transportId)
        {
            // XOR toggles bits 29 and 30: for 1610612741 (0x60000005) both are cleared and 5 comes
            // back. A value lacking those bits would get them set instead, so this only reverses
            // GetTransportIdFromId.
            return transportId ^ (1 << 29) ^ (1 << 30);
        }

        public static int GetTransportIdFromId(int id)
        {
            // ORs in bits 29 and 30, which adds 1610612736 when both are clear, so ID 5 becomes
            // 1610612741. The round trip through GetIdFromTransportId returns the same ID only
            // when those two bits start clear.
            return id | (1 << 29) | (1 << 30);
        }

        #region Constructor

        public PublicAnnouncementUnit() {}

        public PublicAnnouncementUnit(BinaryReader reader) : this() { Deserialize(reader); }
        public PublicAnnouncementUnit(DbDataReader reader) : this()
        {
            Deserialize(reader);
        }

        #endregion

        #region Serialization

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write(m_PlcGuid.ToByteArray());
                writer.Write(m_externID);
                // A presence flag comes first, and the port is written only together with an
                // address, so a unit without an address carries no port in the stream.
                if (m_remoteAddress != null)
                {
                    writer.Write(true);
                    SerializeHelper.SerializeIPAddress(writer, m_remoteAddress);
                    writer.Write(m_port);
                }
                else
                    writer.Write(false);

                writer.Write((int)RadioConnectionType);
                writer.Write(m_radioID);
                writer.Write(IpUpdateInterval);
                writer.Write(RadioUpdateInterval);
                writer.Write(IsEnabled);
                // Status goes out as its underlying int, so several flags travel together in one
                // value.
                writer.Write((int)Status);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                PlcGuid = new Guid(reader.ReadBytes(16));
                ExternID = reader.ReadInt32();
                // When the flag is false the port is not read, so Port keeps whatever value this
                // object already had.
                if (reader.ReadBoolean())
                {
                    RemoteAddress = SerializeHelper.DeserializeIPAddress(reader);
                    Port = reader.ReadInt32();
                }
                else
                {
                    RemoteAddress = null;
                }
                RadioConnectionType = (AnnouncementRadioConnectionTypes) reader.ReadInt32();
                RadioID = reader.ReadInt32();
                IpUpdateInterval = reader.ReadInt32();
                RadioUpdateInterval = reader.ReadInt32();
                IsEnabled = reader.ReadBoolean();
                Status = (AnnouncementUnitStatus)reader.ReadInt32();
            }
        }

        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                cmd.RemoveParameters();
                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                cmd.AddParameter("description", Description);
                cmd.AddParameter("unit_uid", m_PlcGuid);
                cmd.AddParameter("extern_id", m_externID);
                // A missing address is stored as an empty string, which the row reader below
                // treats as no address; the port column is written either way.
                cmd.AddParameter("remoteIP", m_remoteAddress == null ? string.Empty : m_remoteAddress.ToString());
                cmd.AddParameter("port", m_port);
                cmd.AddParameter("radio_connection_type", (int)RadioConnectionType);
                cmd.AddParameter("radioID", m_radioID);
                cmd.AddParameter("ip_remote_interval", m_IpUpdateInterval);
                cmd.AddParameter("radio_remote_interval", m_RadioUpdateInterval);
            }
        }

        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                this.ID = reader.GetInt32(reader.GetOrdinal("id"));
                this.Name = reader.GetString(reader.GetOrdinal("name"));
                this.Description = reader.GetString(reader.GetOrdinal("description"));
                // The indexer value is cast directly, so the unit_uid column must come back as a
                // Guid.
                this.PlcGuid = (Guid)reader["unit_uid"];
                this.ExternID = reader.GetInt32(reader.GetOrdinal("extern_id"));
                // A blank remoteIP leaves RemoteAddress as it was, which matches the empty string
                // written for a missing address.
                if (!string.IsNullOrWhiteSpace(reader.GetString(reader.GetOrdinal("remoteIP"))))
                {
                    IPAddress remoteIpAddr;
                    IPAddress.TryParse(reader.GetString(reader.GetOrdinal("remoteIP")), out remoteIpAddr);
                    RemoteAddress = Equals(remoteIpAddr, IPAddress.None) ? this.m_remoteAddress : remoteIpAddr;
                }
                this.Port = reader.GetInt32(reader.GetOrdinal("port"));
                this.RadioConnectionType = (AnnouncementRadioConnectionTypes)(reader.GetInt32(reader.GetOrdinal("radio_connection_type")));
                this.RadioID = reader.GetInt32(reader.GetOrdinal("radioID"));
                this.IpUpdateInterval = reader.GetInt32(reader.GetOrdinal("ip_remote_interval"));
                this.RadioUpdateInterval = reader.GetInt32(reader.GetOrdinal("radio_remote_interval"));
               
            }
        }

        public override ObjectType ObjectType => ObjectType.PublicAnnouncementUnit;

        #endregion
        #region Interface OnChange

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
