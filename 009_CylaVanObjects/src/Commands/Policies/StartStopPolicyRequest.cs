/*
 * Request to start or stop a policy for one device. It is written as the policy id, the start
 * flag, then the device id.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Policies
{
    public class StartStopPolicyRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.StartStopPolicy; } }

        public StartStopPolicyRequest()
        {
        }

        public StartStopPolicyRequest(int policyId, bool start, int deviceId)
        {
            PolicyID = policyId;
            Start = start;
            DeviceId = deviceId;
        }
        
        public int PolicyID { get; set; }
        public bool Start { get; set; }
        public int DeviceId { get; set; }

        /// <summary>
        /// The types are Int32, a one-byte boolean, then Int32. For example, policy 7, start true
        /// and device 12 give 4 + 1 + 4 = 9 bytes.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(PolicyID);
            writer.Write(Start);
            writer.Write( DeviceId );
        }

        public override void Deserialize(BinaryReader reader)
        {
            PolicyID = reader.ReadInt32();
            Start = reader.ReadBoolean();
            DeviceId = reader.ReadInt32();
        }
    }
}
