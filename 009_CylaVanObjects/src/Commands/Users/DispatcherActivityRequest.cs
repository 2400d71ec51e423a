/*
 * Carries a text message and a notification type as a request. The payload is the length-prefixed
 * text followed by the type as a 32-bit integer, and Deserialize reads them back in that same
 * order.
 */
namespace CylaVan.Objects.Commands.Users
{
    using System.IO;
    using CylaVan.Objects.Messages;
    using BelneLin.Common;
    using BelneLin.Network;

    public class DispatcherActivityRequest : RequestBase
    {
        public DispatcherActivityRequest()
        {
        }

        public DispatcherActivityRequest(string text, NotifyTypes notifyType)
        {
            this.Text = text;
            this.NotifyType = notifyType;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.DispatchersActivityRequest; }
        }

        public string Text { get; private set; }

        public NotifyTypes NotifyType { get; private set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.Text);
            // The enum goes out as its int value, and the cast on reading accepts any int,
            // including values with no named member.
            writer.Write((int)this.NotifyType);
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.Text = reader.ReadString();
            this.NotifyType = (NotifyTypes)reader.ReadInt32();
        }
    }
}
