/*
 * Pairs a request that names server audio by a URL string with a response that carries the audio
 * data record. Each side writes and reads a single field.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using System.IO;
    using GALVETIX.Audio;
    using BelneLin.Network;

    public class GetServerAudioRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.GetServerAudioRequest; }
        }

        public string AudioUrl { get; set; }

        public GetServerAudioRequest()
        {
        }

        public GetServerAudioRequest(string audioUrl)
        {
            this.AudioUrl = audioUrl;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.AudioUrl);
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.AudioUrl = reader.ReadString();
        }
    }

    public class GetServerAudioResponse : ResponseBase
    {
        public AudioDataInfo AudioData { get; set; }

        protected override void OnSerialize(BinaryWriter writer)
        {
            // AudioData must be set before serializing, because the body is just the audio record
            // itself with no presence flag.
            this.AudioData.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            this.AudioData = new AudioDataInfo(reader);
        }
    }
}
