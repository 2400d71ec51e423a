/*
 * A sign-in notification with no payload of its own; its part of the record is only a version
 * byte. The default constructor sets a five-minute timeout in place of the base's one minute.
 */
using System.IO;
using CylaVan.Objects.Properties;
using BelneLin.Common;

namespace CylaVan.Objects.Policies.SignIn
{
    public class SwiftNotification : BaseSignInNotification
    {
        private const byte C_VERSION = 1;

        #region Constructors
        public SwiftNotification()
        {
            Timeout = new System.TimeSpan(0,5,0);
        }

        /// <summary>
        /// Used by Create with the stream positioned at the type byte, which the base Deserialize
        /// consumes.
        /// </summary>
        public SwiftNotification(BinaryReader reader)
        {
            Deserialize(reader);
        }
        #endregion

        #region Override
        public override SignInNotificationType NotificationType => SignInNotificationType.Swift;

        public override string Description => Resources.Text_SwiftNotification;

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Skips the version byte; there are no other fields.
            reader.ReadByte();
        }
        #endregion
    }
}
