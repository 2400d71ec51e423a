/*
 * Models a tag with its owner's contact details, the radios it is mapped to, and its latest
 * detection (which radio, by whom and when). The binary stream carries every property, including
 * RadioIds. The database row carries only the scalar fields, and TagCollection fills RadioIds from
 * a separate query. Name is redirected to DisplayName, so Name and ToString both show the display
 * name.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.IO;

using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Extensions;
using GALVETIX.Time;

namespace CylaVan.Objects.Tags
{
    public class Tag : ObjectBase
    {
        #region Member variables

        /// <summary>
        /// PhotoId and DetectedRadio start as empty strings and RadioIds as an empty list. The
        /// auto-properties, such as DisplayName, Address and the contact fields, start as null.
        /// </summary>
        private IList<int> m_radioIds = new List<int>();
        private string m_detectedRadio = string.Empty;
        private string m_photoId = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Tag class.
        /// </summary>
        public Tag()
        {
        }

        public Tag(DbDataReader reader)
        {
            Deserialize(reader);
        }

        public Tag(BinaryReader reader)
        {
            Deserialize(reader);
        }

        #endregion

        #region Properties

        public int TagId { get; set; }

        public string DisplayName { get; set; }

        public string Address { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// The setter replaces the list object; Deserialize(BinaryReader) uses it to install the
        /// list read from the stream.
        /// </summary>
        public IList<int> RadioIds
        {
            get { return m_radioIds; }
            set { m_radioIds = value; }
        }

        public string DetectedRadio
        {
            get { return m_detectedRadio; }
            set { m_detectedRadio = value; }
        }

        public string PhotoId
        {
            get { return m_photoId; }
            set { m_photoId = value; }
        }

        public bool IsDetecting { get; set; }

        public string EmergencyEmail { get; set; }

        public string EmergencyPhone { get; set; }

        public int?   SupervisorId { get; set; }
        public int?       DetectedBy { get; set; }

        public DateTimeEx? DetectionTime { get; set; }

        #endregion

        #region ObjectBase overrides

        public override BelneLin.Common.ObjectType ObjectType
        {
            get { return ObjectType.Tag; }
        }

        /// <summary>
        /// Routes Name to DisplayName, so both names read and write the same value.
        /// </summary>
        public override string Name
        {
            get { return DisplayName; }
            set { DisplayName = value; }
        }

        /// <summary>
        /// BinaryWriter.Write(string) throws ArgumentNullException on null. DisplayName, Address,
        /// Phone, Email, EmergencyEmail and EmergencyPhone must therefore be set before this call;
        /// UnregisteredTag's Initialize sets them to empty strings.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(TagId);
            writer.Write(DisplayName);
            writer.Write(Address);
            writer.Write(Phone);
            writer.Write(Email);
            writer.Write(PhotoId);
            writer.Write(RadioIds);
            writer.Write(IsDetecting);
            writer.Write(EmergencyEmail);
            writer.Write(EmergencyPhone);
            writer.Write(SupervisorId);
            writer.Write(DetectedBy);
            // DetectionTime is preceded by a presence flag. A null value writes only false, while
            // a set value writes true followed by the DateTimeEx itself. Deserialize reads the
            // flag first to decide whether a DateTimeEx follows.
            writer.Write(DetectionTime.HasValue);
            if (DetectionTime.HasValue)
            {
                DetectionTime.Value.Serialize(writer);
            }
            // DetectedRadio is last in the layout, and Deserialize reads it last.
            writer.Write(DetectedRadio);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            TagId = reader.ReadInt32();
            DisplayName = reader.ReadString();
            Address = reader.ReadString();
            Phone = reader.ReadString();
            Email = reader.ReadString();
            PhotoId = reader.ReadString();
            RadioIds = reader.ReadListOfInt32();
            IsDetecting = reader.ReadBoolean();
            EmergencyEmail = reader.ReadString();
            EmergencyPhone = reader.ReadString();
            SupervisorId = reader.ReadNullableInt32();
            DetectedBy = reader.ReadNullableInt32();
            DetectionTime = reader.ReadBoolean() ? (DateTimeEx?)DateTimeEx.Deserialize(reader, false) : null;
            DetectedRadio = reader.ReadString();
        }

        #endregion

        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                // The parameters cover the scalar fields only; RadioIds, IsDetecting and
                // DetectedRadio are not sent.
                cmd.RemoveParameters();
                cmd.AddParameter("id", ID);
                cmd.AddParameter("tagId", TagId);
                cmd.AddParameter("displayName", DisplayName);
                cmd.AddParameter("address", Address);
                cmd.AddParameter("phone", Phone);
                cmd.AddParameter("email", Email);
                cmd.AddParameter("photoId", PhotoId);
                cmd.AddParameter("emergencyEmail", EmergencyEmail);
                cmd.AddParameter("emergencyPhone", EmergencyPhone);
                cmd.AddParameter("supervisorId", SupervisorId);
                cmd.AddParameter("detectedBy", DetectedBy);
                // A missing DetectionTime is sent as DBNull.Value; otherwise its ServerDateTime is
                // used.
                if (DetectionTime.HasValue)
                {
                    cmd.AddParameter("detectionTime", DetectionTime.Value.ServerDateTime);
                }
                else
                {
                    cmd.AddParameter("detectionTime", DBNull.Value);
                }
            }
        }

        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                // Columns are read by name through extension methods. On a fresh instance,
                // RadioIds stays the empty list from construction and IsDetecting stays false.
                ID = reader.GetInt32("id");
                TagId = reader.GetInt32("tagId");
                DisplayName = reader.GetString("displayName");
                Address = reader.GetString("address");
                Phone = reader.GetString("phone");
                Email = reader.GetString("email");
                PhotoId = reader.GetString("photoId");
                EmergencyEmail = reader.GetString("emergencyEmail");
                EmergencyPhone = reader.GetString("emergencyPhone");
                SupervisorId = reader.GetNullableInt32("supervisorId");
                DetectedBy = reader.GetNullableInt32("detectedBy");
                // The null check on detectionTime chooses between a null DetectionTime and one
                // built by DateTimeEx.Deserialize from that column.
                DetectionTime = reader.IsDBNull(reader.GetOrdinal("detectionTime"))
                                    ? (DateTimeEx?)null
                                    : DateTimeEx.Deserialize(reader, "detectionTime");
                DetectedRadio = reader.GetString("detectedRadio");
            }
        }

        /// <summary>
        /// Gets the Tag object string representation.
        /// </summary>
        /// <returns>Display Name.</returns>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
