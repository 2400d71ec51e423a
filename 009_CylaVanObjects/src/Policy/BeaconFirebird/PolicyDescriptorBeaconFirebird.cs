/*
 * Holds the settings of a system policy built around a FirebirdConnectionParams object: the
 * connection parameters, a timeout in seconds and an Imported flag. After the base fields,
 * Serialize writes a version byte and then these three settings, and Deserialize reads them back
 * in the same order. CreatePolicyInfo pairs the descriptor with a PolicyInfoBeaconFirebird that
 * carries the same ID.
 */
using System.IO;
using CylaVan.Objects.Commands.BeaconFirebird;
using CylaVan.Objects.Helpers;
using CylaVan.Objects.Properties;
using CylaVan.Objects.RadioLogs;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policy.BeaconFirebird
{
    public sealed class PolicyDescriptorBeaconFirebird : PolicyDescriptorBase
    {
        #region Constants

        /// <summary>
        /// Written after the base fields. Deserialize reads this byte but does not branch on it, so
        /// every stream is read with the same layout.
        /// </summary>
        private const byte C_VERSION = 1;

        #endregion

        #region Ñtor

        /// <summary>
        /// Only new instances take their name from resources; the reader constructor leaves Name to
        /// whatever the base fields in the stream supply.
        /// </summary>
        public PolicyDescriptorBeaconFirebird()
        {
            Name = Resources.PolicyName_BeaconFirebird;
        }

        /// <summary>
        /// Field initializers run before this body, so m_connectionParams already exists when
        /// Deserialize reads into it in place.
        /// </summary>
        public PolicyDescriptorBeaconFirebird(BinaryReader reader)
        {
            Deserialize(reader);
        }

        #endregion

        #region Implementation

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoBeaconFirebird(ID);
        }

        #endregion

        #region Properties
        public FirebirdConnectionParams ConnectionParams
        {
            get { return m_connectionParams; }
            set { m_connectionParams = value; }
        }

        public uint TimeoutSec
        {
            get { return m_timeoutSec; }
            set { m_timeoutSec = value; }
        }

        public bool Imported { get; set; } = false;

        public override PolicyTypes PolicyType
        {
            get { return PolicyTypes.BeaconFirebird; }
        }

        public override bool IsSystem
        {
            get { return true; }
        }

        public override bool IsStatic
        {
            get { return false; }
        }

        public override bool AlwaysStarted
        {
            get { return false; }
        }
        #endregion

        #region Serialize/Deserialize

        /// <summary>
        /// The field order here (base, version, timeout, connection parameters, Imported) must
        /// match Deserialize exactly, because the stream carries no field tags.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(C_VERSION);
            writer.Write(m_timeoutSec);
            m_connectionParams.Serialize(writer);
            writer.Write(Imported);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            var version = reader.ReadByte();
            m_timeoutSec = reader.ReadUInt32();
            m_connectionParams.Deserialize(reader);
            Imported = reader.ReadBoolean();
        }
        #endregion

        #region Data

        /// <summary>
        /// Deserialize fills this object in place rather than replacing it, so any outside
        /// reference to it sees the loaded values.
        /// </summary>
        private FirebirdConnectionParams m_connectionParams = new FirebirdConnectionParams();
        private uint m_timeoutSec = 10;

        #endregion

    }
}
