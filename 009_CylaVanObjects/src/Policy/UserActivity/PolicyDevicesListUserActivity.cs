/*
 * Represents one named device list inside the user-activity policy: an ID, a default flag, a
 * caption, a description, switching conditions and a list image, stored in a versioned layout. A
 * new list takes its ID from a static per-process counter. Static helpers format a full ID string
 * from a policy ID and a list ID, and recover the trailing number from such a string.
 */
using System.IO;
using CylaVan.Objects.Images;
using BelneLin.Common;

namespace CylaVan.Objects.Policy.UserActivity
{
    public sealed class PolicyDevicesListUserActivity : ObjectBase
    {
        #region Constants

            private const byte C_VERSION = 3;

        #endregion

        #region Ñtor

        public PolicyDevicesListUserActivity()
        {
            // Counter is per process and is moved past loaded IDs by Deserialize; the policy's
            // NewID is the other source of IDs.
            ID = ++s_nextListId;

            // By default a new list can be switched to only by an operator command. The
            // user-activity policy constructor also enables text messages for its seeded lists.
            m_conditions.AllowRegistration = false;
            m_conditions.AllowOperatorCommand = true;
            m_conditions.AllowTextMessage = false;
            m_conditions.AllowTelemetry = false;
        }

        /// <summary>
        /// This constructor takes no ID from the counter. Field initializers run first, so
        /// m_conditions exists before Deserialize replaces it.
        /// </summary>
        public PolicyDevicesListUserActivity(BinaryReader reader)
        {
            Deserialize(reader);
        }

        #endregion

        public bool Default
        {
            get { return m_default; }
            set { m_default = value; }
        }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        public PolicyCondition Conditions
        {
            get { return m_conditions; }
        }

        public DeviceImageInfo ListImage
        {
            get { return m_listImage; }
            set { m_listImage = value; }
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.PolicyUserActivityList; }
        }

        /// <summary>
        /// Layout: version, ID, default flag, caption, description, conditions, then the image as
        /// Int64. Version 2 streams hold the image as Int32, and version 1 streams have no image.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);

            writer.Write(ID);
            writer.Write(m_default);
            writer.Write(m_caption);
            writer.Write(Description);
            m_conditions.Serialize(writer);
            writer.Write((long)m_listImage);
        }

        public override void Deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();

            ID = reader.ReadInt32();            
            if (ID > s_nextListId)
                s_nextListId = ID;
            m_default = reader.ReadBoolean();
            m_caption = reader.ReadString();
            Description = reader.ReadString();
            m_conditions = new PolicyCondition(reader);
            // A version 1 stream ends after the conditions, so m_listImage keeps its zero default.
            if (version > 1)
            {
                if (version > 2)
                {
                    m_listImage = (DeviceImageInfo)reader.ReadInt64();
                }
                else
                {
                    m_listImage = (DeviceImageInfo)reader.ReadInt32();
                }

                // Only this exact combination of flags is replaced with Sea; any other value is
                // kept as stored.
                if (m_listImage == (DeviceImageInfo.TaxiOcupped | DeviceImageInfo.PaleBlue | DeviceImageInfo.Orange | DeviceImageInfo.Purple)) // backward compatibility for Orange Arrow
                {
                    m_listImage = DeviceImageInfo.Sea;
                }
            }
        }

        public string GetFullId(int policyId)
        {
            return GetFullId(policyId, ID);
        }

        public static string GetFullId(int policyId, int userActivityId)
        {
            // Example: policy 5 and list 12 give "UserActivity5_Active_12".
            return string.Format("UserActivity{0}_Active_{1}", policyId, userActivityId);
        }

        /// <summary>
        /// Scans back from the end to the last non-digit and parses the digits after it, so
        /// "UserActivity5_Active_12" yields 12. A string ending in a non-digit, a string made only
        /// of digits, or a digit run too large for int returns false with id 0.
        /// </summary>
        public static bool ExtractId(string fullId, out int id)
        {
            id = 0;

            if (string.IsNullOrEmpty(fullId))
            {
                return false;
            }

            // extract id from full id
            for (var i = fullId.Length - 1; i >= 0; i--)
            {
                if (!char.IsDigit(fullId[i]))
                {
                    return int.TryParse(fullId.Substring(i + 1), out id);
                }
            }

            return false;
        }

        /// <summary>
        /// Returns 0 when extraction fails, so a result of 0 cannot be told apart from a failure.
        /// </summary>
        public static int ExtractId(string fullId)
        {
            int id;
            ExtractId(fullId, out id);
            return id;
        }

        #region Fields

        /// <summary>
        /// Shared by every list in the process, so IDs stay unique across policies that use this
        /// counter.
        /// </summary>
        static int s_nextListId;

        private bool m_default = false;
        private string m_caption = string.Empty;
        private PolicyCondition m_conditions = new PolicyCondition();
        private DeviceImageInfo m_listImage;

        #endregion
    }
}
