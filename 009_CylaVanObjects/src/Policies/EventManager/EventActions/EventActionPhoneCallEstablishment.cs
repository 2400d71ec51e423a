/*
 * Event action carrying what is needed to set up a phone call: source and target transmit info,
 * optional audio data, text-to-speech text, a play-audio flag and a call priority. A version byte
 * comes first, then the fields in a fixed order, with a boolean presence flag in front of the
 * optional audio block.
 */
using System;
using System.IO;
using GALVETIX.Audio;
using CylaVan.Objects.Voice;
using BelneLin.Status;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionPhoneCallEstablishment : EventAction
    {
        public InitTransmitInfo SourceTransmitInfo { get; set; } = new InitTransmitInfo(InitTransmitInfo.Systems.SystemTypes.VoIP, String.Empty, String.Empty);
        public InitTransmitInfo TargetTransmitInfo { get; set; } = new InitTransmitInfo(Guid.Empty, 0, 0, 0);
        public String TextToSpeech { get; set; } = String.Empty;
        public bool PlayAudio { get; set; }
        public AudioDataInfo AudioData { get; set; }
        public CallPriority Priority { get; set; } = CallPriority.Normal;

        private const Byte C_VERSION = 1;

        public EventActionPhoneCallEstablishment() { }

        public EventActionPhoneCallEstablishment(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.PhoneCallEstablishment;

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            SourceTransmitInfo.Serialize(writer);
            TargetTransmitInfo.Serialize(writer);
            // The presence flag lets a null AudioData be stored; when it is false nothing more is
            // written for the audio, and deserialize skips constructing one.
            writer.Write(AudioData != null);
            AudioData?.Serialize(writer);
            writer.Write(TextToSpeech);
            writer.Write(PlayAudio);
            writer.Write((Byte)Priority);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            SourceTransmitInfo = new InitTransmitInfo(reader);
            TargetTransmitInfo = new InitTransmitInfo(reader);
            // When the flag is false AudioData is left as it was, which is null on a freshly built
            // instance.
            if (reader.ReadBoolean()) AudioData = new AudioDataInfo(reader); 
            TextToSpeech = reader.ReadString();
            PlayAudio = reader.ReadBoolean();
            Priority = (CallPriority)reader.ReadByte();
        }
    }
}
