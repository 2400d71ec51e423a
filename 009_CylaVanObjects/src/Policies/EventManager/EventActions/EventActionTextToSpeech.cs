/*
 * Text-to-speech event action with the spoken text, a call priority, the transmit targets and a
 * flag for sending to the source. serialize always writes version 3. deserialize also accepts
 * version 1, where priority was a boolean, and versions 1 and 2, which lack the trailing
 * SendToSource flag.
 */
using BelneLin.Status;
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionTextToSpeech : EventAction
    {
        private const byte C_VERSION = 3;

        public override ActionType EventType
        {
            get
            {
                return ActionType.TextToSpeech;
            }
        }

        public string Text { get; set; } = string.Empty;
        public Voice.CallPriority Priority { get; set; } = Voice.CallPriority.Normal;

        /// <summary>
        /// The list is get-only, so deserialize refills this same instance in place and callers
        /// holding it see the new contents.
        /// </summary>
        public List<InitTransmitInfo> TransmitInfos { get; } = new List<InitTransmitInfo>();

        public EventActionTextToSpeech()
        {
        }

        public EventActionTextToSpeech(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public bool SendToSource { get; set; }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(Text);
            writer.Write((byte)Priority);
            writer.Write(TransmitInfos.Count);
            foreach (InitTransmitInfo info in TransmitInfos)
            {
                info.Serialize(writer);
            }
            writer.Write(SendToSource);
        }
        protected override void deserialize(BinaryReader reader)
        {
            byte version = reader.ReadByte();
            Text = reader.ReadString();
            // From version 2 the priority enum is stored as a byte. Version 1 stored a boolean,
            // where true maps to High and false to Normal.
            if (version >= 2)
            {
                Priority = (Voice.CallPriority)reader.ReadByte();
            }
            else
            {
                //this is how it was deserialized previously, we need to maintain compatibility
                Priority = reader.ReadBoolean() ? Voice.CallPriority.High : Voice.CallPriority.Normal;
            }
            int count = reader.ReadInt32();
            TransmitInfos.Clear();
            // Each InitTransmitInfo reads its own bytes from the reader, so entries must be built
            // in stored order. For example, a count of 2 reads two consecutive records.
            TransmitInfos.Capacity = count;
            for (int i = 0; i < count; ++i)
            {
                TransmitInfos.Add(new InitTransmitInfo(reader));
            }
            // For older versions SendToSource is not read and keeps its current value, which is
            // false on a fresh instance.
            if (version >= 3)
            {
                SendToSource = reader.ReadBoolean();
            }
        }
    }
}
