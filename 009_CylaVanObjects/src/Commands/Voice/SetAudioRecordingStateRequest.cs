/*
 * Request for the audio-recording-state command that carries a transmit URI and an on/off flag;
 * Serialize and Deserialize must keep the same order, string first and then boolean.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Voice
{
	public class SetAudioRecordingStateRequest : RequestBase
	{
		public override CommandEnum Command { get { return CommandEnum.SetAudioRecordingState; } }
		
		public string TransmitUri { get; set; }
		public bool Enabled { get; set; }

		public SetAudioRecordingStateRequest()
		{
		}

		public SetAudioRecordingStateRequest(string transmitUri, bool enabled)
		{
			TransmitUri = transmitUri;
			Enabled = enabled;
		}

		public override void Serialize(BinaryWriter writer)
		{
			// BinaryWriter writes the string length-prefixed and cannot take null, so TransmitUri
			// must be set before serializing.
			writer.Write(TransmitUri);
			writer.Write(Enabled);
		}

		public override void Deserialize(BinaryReader reader)
		{
			TransmitUri = reader.ReadString();
			Enabled = reader.ReadBoolean();
		}
	}
}
