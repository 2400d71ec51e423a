/*
 * Describes a voice-message action: a list of voice message ids and a flag for sending the audio
 * to the sender. Version 2 is written as version byte, id count, each id as an int, then the flag.
 */
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policy.EventManager.EventActions
{
    public class EventActionVoiceMessage : EventAction
    {
        private const byte C_VERSION = 2;

        public List<int> VoiceMessages { get { return m_voiceMessages; }}
        public bool SendAudioToSender { get; set; }
        public override ActionType EventType { get { return ActionType.VoiceMessage; } }

        /// <summary>
        /// The list is created once and exposed only through a getter, so callers and deserialize
        /// change it in place.
        /// </summary>
        private readonly List<int> m_voiceMessages = new List<int>(0);

        public EventActionVoiceMessage()
        {
        }

        public EventActionVoiceMessage(BinaryReader reader)
        {
            Deserialize(reader);
        }


        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);

            writer.Write(m_voiceMessages.Count);
            foreach (var voiceMessage in m_voiceMessages)
            {
                writer.Write(voiceMessage);
            }

            writer.Write(SendAudioToSender);
        }

        protected override void deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();

            var count = reader.ReadInt32();
            m_voiceMessages.Clear();
            for (var i = 0; i < count; ++i)
            {
                m_voiceMessages.Add(reader.ReadInt32());
            }

            // Version 1 streams end after the ids, leaving SendAudioToSender unchanged.
            if (version >= 2)
            {
                SendAudioToSender = reader.ReadBoolean();
            }
        }
    }
}
