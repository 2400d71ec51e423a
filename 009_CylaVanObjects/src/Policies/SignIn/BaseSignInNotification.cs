/*
 * Abstract base for sign-in notifications with a shared timeout. Serialize holds a LockManager
 * lock on the object and writes the type byte, the timeout in ticks and then the subclass data.
 * Deserialize reads in the same order and discards the type byte. Create reads the type byte and
 * moves the stream back one byte, so the chosen subclass's reader constructor consumes the whole
 * record, type byte included. An unknown type throws ArgumentOutOfRangeException.
 */
using System;
using System.IO;
using GALVETIX.Lock;
using BelneLin.Common;

namespace CylaVan.Objects.Policies.SignIn
{
    public abstract class BaseSignInNotification : ISerializableObject
    {
        /// <summary>
        /// Defaults to one minute unless a subclass constructor sets another value.
        /// </summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromMinutes(1);
        public abstract SignInNotificationType NotificationType { get; }
        public abstract string Description { get; }

        protected BaseSignInNotification(){}
        protected abstract void serialize(BinaryWriter writer);
        protected abstract void deserialize(BinaryReader reader);

        #region ISerializableObject

        public void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                writer.Write((byte) NotificationType);
                writer.Write(Timeout.Ticks);
                serialize(writer);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                // The type byte is discarded because the concrete class already fixes
                // NotificationType.
                reader.ReadByte();
                Timeout = new TimeSpan(reader.ReadInt64());
                deserialize(reader);
            }
        }
        #endregion

        #region Static

        public static BaseSignInNotification Create(BinaryReader reader)
        {
            var type = (SignInNotificationType) reader.ReadByte();
            // Rewinding requires a seekable stream, and the subclass's Deserialize then reads this
            // byte again.
            reader.BaseStream.Position -= 1;
            switch (type)
            {
                case SignInNotificationType.TextMessage:
                    return new TextMessageNotification(reader);
                case SignInNotificationType.TextToSpeech:
                    return new TextToSpeechNotification(reader);
                case SignInNotificationType.Swift:
                    return new SwiftNotification(reader);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion
    }
}
