/*
 * Describes a text-to-speech action with the text, a call priority, a list of InitTransmitInfo
 * entries and a send-to-source flag. Version 3 is written as version byte, text, priority byte,
 * entry count, each entry through its own Serialize, then the flag. Reading accepts versions 1 to
 * 3.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Voice;
using BelneLin.Status;

namespace CylaVan.Objects.Policy.EventManager.EventActions
{
    public class EventActionTextToSpeech : EventAction
    {
        private const byte C_VERSION = 3;

        public override ActionType EventType
        {
            get { return ActionType.TextToSpeech; }
        }

        public string Text { get; set; } = string.Empty;

        public CylaVan.Objects.Voice.CallPriority Priority { get; set; } = CylaVan.Objects.Voice.CallPriority.Normal;

        public List<InitTransmitInfo> TransmitInfos { get; } = new List<InitTransmitInfo>();

        public EventActionTextToSpeech()
        { }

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
            foreach (var transmit_info in TransmitInfos)
                transmit_info.Serialize(writer);

            writer.Write(SendToSource);
        }

        protected override void deserialize(BinaryReader reader)
        {
            byte version = reader.ReadByte();
            Text = reader.ReadString();

            // Version 1 stored priority as a bool, so true becomes Emergency and false becomes
            // Normal. Later versions store the enum as a byte.
            if (version >= 2)
                Priority = (CylaVan.Objects.Voice.CallPriority)reader.ReadByte();
            else
                Priority = reader.ReadBoolean() ? CylaVan.Objects.Voice.CallPriority.Emergency : CylaVan.Objects.Voice.CallPriority.Normal;

            var transmitInfosCount = reader.ReadInt32();
            TransmitInfos.Clear();
            // The list was just cleared to zero entries, so a negative stored count makes setting
            // Capacity throw.
            TransmitInfos.Capacity = transmitInfosCount;
            for (var i = 0; i < transmitInfosCount; ++i)
                TransmitInfos.Add(new InitTransmitInfo(reader));

            // Versions 1 and 2 do not carry the flag, so SendToSource keeps its current value.
            if (version >= 3)
                SendToSource = reader.ReadBoolean();
        }
    }
}
