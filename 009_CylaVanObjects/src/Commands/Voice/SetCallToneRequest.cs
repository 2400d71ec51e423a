/*
 * Sets the call tone. The payload is exactly the audio record with no presence flag, so CallTone
 * must be set before Serialize.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using System.IO;
    using GALVETIX.Audio;
    using BelneLin.Network;

    public class SetCallToneRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.SetCallToneRequest; }
        }

        public AudioDataInfo CallTone { get; set; }

        public SetCallToneRequest()
        {
        }

        public SetCallToneRequest(AudioDataInfo callTone)
        {
            this.CallTone = callTone;
        }

        public override void Serialize(BinaryWriter writer)
        {
            this.CallTone.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.CallTone = new AudioDataInfo(reader);
        }
    }
}
