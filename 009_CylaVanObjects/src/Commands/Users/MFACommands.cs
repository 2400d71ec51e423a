/*
 * Defines three message types for multi-factor settings. GetMFARequest has an empty payload.
 * MFAResponse carries an encrypted URI plus a config block. SetMFARequest names a user and an
 * action, and appends a config only when the action is Set. Each Deserialize mirrors its Serialize
 * field for field.
 */
namespace CylaVan.Objects.Commands.Users
{
    using System;
    using System.IO;
    using BelneLin.Network;
    using CylaVan.Objects.ServerConfig;
    using CylaVan.Objects.Common;

    public class GetMFARequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.GetMFARequest; }
        }

        public override void Serialize(BinaryWriter writer) { }
        public override void Deserialize(BinaryReader reader) { }
    }

    public class MFAResponse : ResponseBase
    {
        public string Uri { get; set; } = String.Empty;

        public MfaConfig Config { get; } = new MfaConfig();


        protected override void OnSerialize(BinaryWriter writer)
        {
            // The URI is encrypted by the shared default crypter before it is written, and
            // OnDeserialize decrypts it with that same default instance, so both ends must use
            // matching crypters.
            writer.Write(NetworkCrypter.Default.Encrypt(Uri));
            Config.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            Uri = NetworkCrypter.Default.Decrypt(reader.ReadString());
            Config.Deserialize(reader);
        }

    }

    public class SetMFARequest : RequestBase
    {
        /// <summary>
        /// Each action is sent as a single byte, so the position of each member in this list is
        /// part of the wire format.
        /// </summary>
        public enum Actions
        {
            Clear,
            Reset,
            Resend,
            Set
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.SetMFARequest; }
        }

        public SetMFARequest() { }

        public SetMFARequest(int userId, Actions action)
        {
            this.UserId = userId;
            this.Action = action;
        }

        public Actions Action { get; private set; }

        public int UserId { get; private set; }

        public MfaConfig Config { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.UserId);
            writer.Write((byte)Action);
            // A missing Config is written as a new default MfaConfig, so the receiver always finds
            // a config block after a Set action. The other actions send only the id and the
            // action.
            if(Action == Actions.Set)

            {
                (Config ?? new MfaConfig()).Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.UserId = reader.ReadInt32();
            Action = (Actions)reader.ReadByte();
            if(Action == Actions.Set)
            {
                Config = new MfaConfig();
                Config.Deserialize(reader);
            }
        }
    }
}
