/*
 * Request to delete one policy, identified only by its Int32 PolicyID.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Policies
{
    public class DeletePolicyRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.DeletePolicyRequest; } }

        public DeletePolicyRequest()
        {
        }

        /// <summary>
        /// Sets the id when sending. The parameterless constructor leaves PolicyID at zero until
        /// Deserialize or the setter fills it.
        /// </summary>
        public DeletePolicyRequest(int policyId)
        {
            PolicyID = policyId;
        }
        
        public int PolicyID { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(PolicyID);
        }

        public override void Deserialize(BinaryReader reader)
        {
            PolicyID = reader.ReadInt32();
        }
    }
}
