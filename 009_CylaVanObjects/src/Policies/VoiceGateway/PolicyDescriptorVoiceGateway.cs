/*
 * Holds a voice gateway type and the parameters object that matches it: ED137Parameters for the
 * ED137 type and null for any other. Setting GatewayType to a different value replaces the
 * parameters with a fresh object. Serialize writes base fields, a version byte, the type as one
 * byte and then the parameters, if any. Deserialize reads the type through the GatewayType setter
 * first, so the parameters object has the right class before it reads its part of the stream.
 */
using BelneLin.Helpers;
using System.IO;

namespace CylaVan.Objects.Policies.VoiceGateway
{
    public class PolicyDescriptorVoiceGateway : PolicyDescriptorBase
    {
        private const byte C_VERSION = 1;

        private VoiceGatewayTypes m_gatewayType;
        private VoiceGatewayParameters m_parameters = new ED137.ED137Parameters();

        public PolicyDescriptorVoiceGateway() 
        { 
            Name = Properties.Resources.PolicyName_Transmitter;
        }
        public PolicyDescriptorVoiceGateway(BinaryReader reader) : base(reader) { }

        public override PolicyInfoBase CreatePolicyInfo() { return new PolicyInfoVoiceGateway(ID); }

        public override PolicyTypes PolicyType { get { return PolicyTypes.VoiceGateway; } }
        public override bool IsSystem { get { return true; } }
        public override bool IsStatic { get { return false; } }

        public override bool AlwaysStarted { get { return false; } }

        public VoiceGatewayTypes GatewayType
        {
            get
            {
                return m_gatewayType;
            }
            set
            {
                // Only a change of type resets the parameters; setting the same value keeps the
                // existing object and its settings.
                if (m_gatewayType != value)
                {
                    m_gatewayType = value;
                    switch (m_gatewayType)
                    {
                        case VoiceGatewayTypes.ED137:
                            m_parameters = new ED137.ED137Parameters();
                            break;

                        default:
                            m_parameters = null;
                            break;
                    }
                }
            }
        }

        public VoiceGatewayParameters Parameters { get { return m_parameters; } }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);

            writer.Write(C_VERSION);
            writer.Write((byte)m_gatewayType);

            // Nothing follows the type byte when the parameters are null, and the null check in
            // Deserialize mirrors this.
            m_parameters?.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            byte vers = reader.ReadByte();
            GatewayType = (VoiceGatewayTypes)reader.ReadByte();

            // When the stored type equals the current one, the existing parameters object is
            // refilled in place.
            m_parameters?.Deserialize(reader);
        }
    }

    public class PolicyInfoVoiceGateway : PolicyInfoBase
    {
        public PolicyInfoVoiceGateway(int policyId):
            base(policyId)
        {

        }
    }

    /// <summary>
    /// Base class for gateway parameters; it contributes one version byte, which derived classes
    /// write and read ahead of their own fields by calling the base first.
    /// </summary>
    public abstract class VoiceGatewayParameters
    {
        private const byte C_VERSION = 1;

        public virtual void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
        }

        public virtual void Deserialize(BinaryReader reader)
        {
            // The version is read only to advance past it.
            byte vers = reader.ReadByte();
        }
    }

}
