/*
 * Stores a recorder policy: the recorder's address, port and type, plus a parameters object
 * specific to that type. RecorderType decides which parameters class is held and resets the port,
 * so code that sets the type must put a saved port back afterwards. Serialize writes a 'U' marker,
 * a version byte and the common fields before the parameters. Deserialize uses the marker to tell
 * this layout apart from an older NetCRR-only layout that has no marker.
 */
using System.IO;
using CylaVan.Objects.Policy.Recorder.NetCRR;
using CylaVan.Objects.Policy.Recorder.NexLog;
using CylaVan.Objects.Policy.Recorder.RalreNex;
using CylaVan.Objects.Properties;

// ReSharper disable once CheckNamespace

namespace CylaVan.Objects.Policy.Recorder
{
    public class PolicyDescriptorRecorder : PolicyDescriptorBase
    {
        #region Class constants

        private const byte C_VERSION = 2;

        #endregion

        #region Private fields

        private string m_recorderIp = string.Empty;
        /// <summary>
        /// The default matches the RalreNex and NexLog port that RecorderType assigns.
        /// </summary>
        private int m_recorderPort = 9000;
        private RecorderTypes m_recorderType = RecorderTypes.RalreNex;
        /// <summary>
        /// The default parameters match the default RalreNex type, so that Parameters is never null
        /// until RecorderType is set to an unknown value.
        /// </summary>
        private RecorderParameters m_parameters = new RalreNexParameters();

        #endregion

        #region Public constructors and destructor


        public PolicyDescriptorRecorder()
        {
            // The default name is the NetCRR one even though the default type is RalreNex.
            Name = Resources.PolicyName_RecorderNetCRR;
        }

        /// <summary>
        /// In C#, field initializers run before the base constructor, so the defaults above are
        /// already set while base(reader) runs.
        /// </summary>
        public PolicyDescriptorRecorder(BinaryReader reader) : base(reader)
        {
        }

        #endregion

        #region Public methods

        public override PolicyInfoBase CreatePolicyInfo()
        {
            // The info object carries only this policy's ID.
            return new PolicyInfoRecorder(ID);
        }

        #endregion

        #region Public properties

        public override PolicyTypes PolicyType
        {
            get
            {
                return PolicyTypes.Recorder;
            }
        }

        public override bool IsSystem
        {
            get
            {
                // Marked as a system policy, unlike the event-management and lone-worker policies.
                return true;
            }
        }

        public override bool IsStatic
        {
            get
            {
                return false;
            }
        }

        public override bool AlwaysStarted
        {
            get
            {
                return false;
            }
        }

        public string RecorderIP
        {
            get
            {
                return m_recorderIp;
            }
            set
            {
                m_recorderIp = value;
            }
        }

        public int RecorderPort
        {
            get
            {
                return m_recorderPort;
            }
            set
            {
                m_recorderPort = value;
            }
        }

        /// <summary>
        /// Setting a different type replaces Parameters with fresh defaults and resets the port
        /// (NetCRR 9094, RalreNex and NexLog 9000). Setting the same type again keeps both.
        /// </summary>
        public RecorderTypes RecorderType
        {
            get
            {
                return m_recorderType;
            }
            set
            {
                if (m_recorderType != value)
                {
                    m_recorderType = value;
                    switch (m_recorderType)
                    {
                        case RecorderTypes.NetCRR:
                            m_parameters = new NetCRRParameters();
                            m_recorderPort = 9094;
                            break;

                        case RecorderTypes.RalreNex:
                            m_parameters = new RalreNexParameters();
                            m_recorderPort = 9000;
                            break;

                        case RecorderTypes.NexLog:
                            m_parameters = new NexLogParameters();
                            m_recorderPort = 9000;
                            break;

                        // An unknown type leaves the port as it was and drops the parameters, so
                        // nothing type-specific is serialized for it.
                        default:
                            m_parameters = null;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Read-only; the parameters object changes only through RecorderType.
        /// </summary>
        public RecorderParameters Parameters
        {
            get
            {
                return m_parameters;
            }
        }

        #endregion

        #region Internal methods

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // The marker is written as a char, which Deserialize peeks at to choose the layout.
            writer.Write('U');
            writer.Write(C_VERSION);
            writer.Write(m_recorderIp);
            writer.Write(m_recorderPort);
            // Stored as one byte, so only type values from 0 to 255 round-trip.
            writer.Write((byte)m_recorderType);

            // Unknown types write nothing more; Deserialize makes the same null check after
            // setting the type.
            if (m_parameters != null)
            {
                m_parameters.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            // Without the marker the data uses the older layout: address, port, then the NetCRR
            // channel and link lists with no version byte. PeekChar returns -1 at the end of the
            // stream, which also takes this branch.
            if (reader.PeekChar() != 'U')
            {
                m_recorderIp = reader.ReadString();
                var oldPort = reader.ReadInt32();
                // Setting the type here creates NetCRRParameters, which the cast below relies on.
                // It can also reset the port, so the saved port is put back after it.
                RecorderType = RecorderTypes.NetCRR;
                m_recorderPort = oldPort;

                // Uses the same list layout as NetCRRParameters, minus its leading version byte.
                var channelCount = reader.ReadInt32();
                var parameters = (NetCRRParameters)Parameters;

                // Clearing matters when the object is already NetCRR: the setter then keeps the
                // existing parameters instead of creating new ones.
                parameters.Channels.Clear();

                for (var i = 0; i < channelCount; i++)
                {
                    var c = new NetCRRChannel();
                    c.Deserialize(reader);

                    parameters.Channels.Add(c);
                }

                channelCount = reader.ReadInt32();
                parameters.ChnlAssoc.Clear();

                for (var i = 0; i < channelCount; i++)
                {
                    var c = new NetCRRChnlAssociation();
                    c.Deserialize(reader);

                    parameters.ChnlAssoc.Add(c);
                }
            }
            else
            {
                // Consumes the 'U' marker that PeekChar only looked at.
                reader.ReadChar();
                // ReSharper disable once UnusedVariable
                var version = reader.ReadByte();

                m_recorderIp = reader.ReadString();
                var port = reader.ReadInt32();
                // If the stored type equals the current one, the existing parameters object is
                // kept and its Deserialize overwrites it.
                RecorderType = (RecorderTypes)reader.ReadByte();
                m_recorderPort = port; // Fix port after setting RecorderType

                // An unknown stored type leaves m_parameters null, and nothing more is read.
                if (m_parameters != null)
                {
                    m_parameters.Deserialize(reader);
                }
            }
        }

        #endregion
    }
}
