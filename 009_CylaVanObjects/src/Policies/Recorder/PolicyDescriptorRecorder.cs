/*
 * Describes a recorder policy: the recorder address, port, recorder type and a type-specific
 * RecorderParameters object. The RecorderType setter is the only place that replaces the
 * parameters. Changing the type swaps in a fresh parameter object for that type and resets the
 * port to that type's default. Serialize writes a 'U' marker, the version, address, port, type
 * byte and then the parameters. Deserialize peeks for that marker to tell this layout from an
 * older one without it, which it reads as NetCRR channel lists. Because setting the type resets
 * the port, both read paths keep the stored port in a local and restore it after the type is
 * assigned.
 */
using System;
using System.IO;
using CylaVan.Objects.Policies.Recorder.ED137;
using CylaVan.Objects.Policies.Recorder.NetCRR;
using CylaVan.Objects.Policies.Recorder.NexLog;
using CylaVan.Objects.Policies.Recorder.RalreNex;
using CylaVan.Objects.Properties;

namespace CylaVan.Objects.Policies.Recorder
{
    public class PolicyDescriptorRecorder : PolicyDescriptorBase
    {
        /// <summary>
        /// Written after the marker; Deserialize reads the value but does not branch on it.
        /// </summary>
        private const byte C_VERSION = 2;
        private string m_recorderIp = String.Empty;
        private int m_recorderPort = 9000;
        /// <summary>
        /// Together with the field below, this matches what the setter would produce for RalreNex,
        /// except that the port default also matches.
        /// </summary>
        private RecorderTypes m_recorderType = RecorderTypes.RalreNex;
        /// <summary>
        /// The initial object must match the RalreNex type default, because the RecorderType setter
        /// only replaces it when the type changes.
        /// </summary>
        private RecorderParameters m_parameters = new RalreNexParameters();

        public PolicyDescriptorRecorder()
        {
            // The default name comes from the resource string named for NetCRR, even though the
            // initial type is RalreNex.
            Name = Resources.PolicyName_RecorderNetCRR;
        }

        /// <summary>
        /// Passes the reader to the base constructor.
        /// </summary>
        public PolicyDescriptorRecorder(BinaryReader reader) : base(reader)
        {
        }

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoRecorder(ID);
        }

        public override PolicyTypes PolicyType => PolicyTypes.Recorder;

        /// <summary>
        /// Always 'true'
        /// </summary>
        public override bool IsSystem => true;

        /// <summary>
        /// Always 'false'
        /// </summary>
        public override bool IsStatic => false;

        public override bool AlwaysStarted => false;

        public string RecorderIP
        {
            get => m_recorderIp;
            set => m_recorderIp = value;
        }

        public int RecorderPort
        {
            get => m_recorderPort;
            set => m_recorderPort = value;
        }

        public RecorderTypes RecorderType
        {
            get => m_recorderType;
            set
            {
                // Assigning the current type again keeps the existing parameter object, its
                // channels and the port.
                if (m_recorderType != value)
                {
                    m_recorderType = value;
                    // Each case pairs a new parameter object with a default port. For example,
                    // switching from RalreNex to ED137 gives a fresh ED137Parameters with an empty
                    // channel list and port 554.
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
                        case RecorderTypes.ED137:
                            m_parameters = new ED137Parameters();
                            m_recorderPort = 554;
                            break;
                        default:
                            // Any other type leaves no parameters. Serialize then writes nothing
                            // after the type byte, and Deserialize reads nothing there.
                            m_parameters = null;
                            break;
                    }
                }
            }
        }

        public RecorderParameters Parameters => m_parameters;

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // The marker is written as a char. The older layout has no marker, and Deserialize
            // uses it to tell the two apart.
            writer.Write('U');
            writer.Write(C_VERSION);
            writer.Write(m_recorderIp);
            writer.Write(m_recorderPort);
            writer.Write((byte)RecorderType);
            m_parameters?.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            // PeekChar does not move the stream, so the older branch can still read the address
            // string from its first byte.
            if (reader.PeekChar() == 'U')
            {
                reader.ReadChar();
                var version = reader.ReadByte();
                m_recorderIp = reader.ReadString();
                var port = reader.ReadInt32();
                // For example, a stream with port 9000 and type ED137: the setter sets 554, and
                // the next line puts back 9000.
                RecorderType = (RecorderTypes) reader.ReadByte();
                m_recorderPort = port;
                // This fills the parameter object that matches the stored type, either one just
                // created by the setter or the existing one when the type did not change.
                m_parameters?.Deserialize(reader);
            }
            else
            {
                // Older layout: address, port, channel count and channels, then association count
                // and associations, with no version or type byte.
                m_recorderIp = reader.ReadString();
                var oldPort = reader.ReadInt32();
                // The older layout implies NetCRR. Assigning the type creates the NetCRRParameters
                // instance that the casts below rely on; it can also reset the port, so the stored
                // port is restored afterwards.
                RecorderType = RecorderTypes.NetCRR;
                m_recorderPort = oldPort;
                // The loops below read the same two lists that NetCRRParameters reads, but without
                // its base block or version byte.
                var count = reader.ReadInt32();
                ((NetCRRParameters)Parameters).Channels.Clear();
                for (var i = 0; i < count; i++)
                {
                    var chanl = new NetCRRChannel();
                    chanl.Deserialize(reader);
                    ((NetCRRParameters)Parameters).Channels.Add(chanl);
                }
                count = reader.ReadInt32();
                ((NetCRRParameters)Parameters).ChnlAssoc.Clear();
                for (var i = 0; i < count; i++)
                {
                    var assoc = new NetCRRChnlAssociation();
                    assoc.Deserialize(reader);
                    ((NetCRRParameters)Parameters).ChnlAssoc.Add(assoc);
                }
            }
        }
    }
}
