/*
 * Request for the ActivatePolicy command. It carries the policy id as an Int32 and the Activate
 * flag as a one-byte boolean.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Policies
{
    public class ActivatePolicyRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.ActivatePolicy; } }

        public ActivatePolicyRequest()
        {
        }

        public ActivatePolicyRequest(int policyId, bool activate)
        {
            PolicyID = policyId;
            Activate = activate;
        }
        
        public int PolicyID { get; set; }
        public bool Activate { get; set; }

        /// <summary>
        /// The order, id then flag, must match Deserialize exactly, because the stream has no field
        /// markers to realign on.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(PolicyID);
            writer.Write(Activate);
        }

        public override void Deserialize(BinaryReader reader)
        {
            PolicyID = reader.ReadInt32();
            Activate = reader.ReadBoolean();
        }
    }
}
