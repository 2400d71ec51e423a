/*
 * Asks for a radio status profile to be deleted by id. The payload is one 4-byte int, written and
 * read in the same order.
 */
using CylaVan.Objects.RadioStatus;
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.RadioStatus
{
	public class DeleteRadioStatusProfileRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.DeleteRadioStatusProfile;

		public int ProfileId { get; set; }

		public DeleteRadioStatusProfileRequest() { }

		public DeleteRadioStatusProfileRequest(int profileId)
		{
			ProfileId = profileId;
		}

		public override void Serialize(BinaryWriter writer)
		{
			writer.Write(ProfileId);
		}

		public override void Deserialize(BinaryReader reader)
		{
			// Reads back exactly the four bytes that Serialize wrote.
			ProfileId = reader.ReadInt32();
		}
	}
}
