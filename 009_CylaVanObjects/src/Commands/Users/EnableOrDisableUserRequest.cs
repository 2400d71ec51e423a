/*
 * Asks that a user, identified by number, be enabled or disabled. It writes the 32-bit user id and
 * then a one-byte flag, and Deserialize must read the same two fields in the same order.
 */
namespace CylaVan.Objects.Commands.Users
{
    using System.IO;
    using BelneLin.Network;

    public class EnableOrDisableUserRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.EnableOrDisableUserRequest; }
        }

        public EnableOrDisableUserRequest()
        {
        }

        public EnableOrDisableUserRequest(int userId, bool enabled)
        {
            this.UserId = userId;
            this.Enabled = enabled;
        }

        public int UserId { get; private set; }

        public bool Enabled { get; private set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.UserId);
            writer.Write(this.Enabled);
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.UserId = reader.ReadInt32();
            this.Enabled = reader.ReadBoolean();
        }
    }
}
