/*
 * Event that announces a mute or unmute action for a channel. The payload is the 16-byte channel
 * id followed by the action as one byte, and Deserialize reads them in the same order.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using System;
    using System.IO;
    using BelneLin.Network;

    public class ManageChannelEvent : EventBase
    {
        #region Fields
        private Actions m_action;
        private Guid m_channelId = Guid.Empty;
        #endregion

        public ManageChannelEvent()
        {
        }
        
        /// <summary>
        /// Hands the reader straight to the base constructor and reads nothing itself.
        /// </summary>
        public ManageChannelEvent(BinaryReader reader)
            : base(reader)
        {
        }
        
        #region Properties
        public override CommandEnum Command
        {
            get { return CommandEnum.ManageChannelEvent; }
        }


        public Guid ChannelId
        {
            get { return this.m_channelId; }
            set { this.m_channelId = value; }
        }

        public Actions Action
        {
            get { return this.m_action; }
            set { this.m_action = value; }
        }
        #endregion

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.m_channelId.ToByteArray());
            writer.Write((byte)this.m_action);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_channelId = new Guid(reader.ReadBytes(16));
            this.m_action = (Actions)reader.ReadByte();
        }



        /// <summary>
        /// The enum is backed by byte to match the single byte written. None is 0, Mute is 1 and
        /// Unmute is 2, so any reordering changes the wire values.
        /// </summary>
        public enum Actions : byte
        {
            None = 0,
            Mute,
            Unmute
        }
    }
}
