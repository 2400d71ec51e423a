/*
 * A sign-in notification that carries text to be spoken, written as a version byte and the string
 * after the base fields. Its Description is that text, and it keeps the base's one-minute timeout.
 */
using System.IO;
using CylaVan.Objects.Properties;
using BelneLin.Common;

namespace CylaVan.Objects.Policies.SignIn
{
    public class TextToSpeechNotification : BaseSignInNotification
    {
        private const byte C_VERSION = 1;
        public string TextToSpeech { get; set; } = string.Empty;

        public TextToSpeechNotification()
        { }

        /// <summary>
        /// Used by Create with the stream positioned at the type byte, which the base Deserialize
        /// consumes.
        /// </summary>
        public TextToSpeechNotification(BinaryReader reader)
        {
            Deserialize(reader);
        }
        #region Override
        public override SignInNotificationType NotificationType => SignInNotificationType.TextToSpeech;

        public override string Description => TextToSpeech;

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(TextToSpeech);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Skips the version byte; only version 1 exists, with a single string.
            reader.ReadByte();
            TextToSpeech = reader.ReadString();
        }
        #endregion
    }
}
