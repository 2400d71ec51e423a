/*
 * A sign-in notification that carries a text message, written as a version byte and the string
 * after the base fields. Its Description is the message itself.
 */
using System.IO;
using CylaVan.Objects.Properties;
using BelneLin.Common;

namespace CylaVan.Objects.Policies.SignIn
{
    public class TextMessageNotification : BaseSignInNotification
    {
        private const byte C_VERSION = 1;
        public string TextMessage { get; set; } = string.Empty;
        public TextMessageNotification()
        {}

        /// <summary>
        /// Used by Create with the stream positioned at the type byte, which the base Deserialize
        /// consumes.
        /// </summary>
        public TextMessageNotification(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override SignInNotificationType NotificationType => SignInNotificationType.TextMessage;

        public override string Description => TextMessage;

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(TextMessage);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Skips the version byte before reading the message text.
            reader.ReadByte();
            TextMessage = reader.ReadString();
        }
    }
}
