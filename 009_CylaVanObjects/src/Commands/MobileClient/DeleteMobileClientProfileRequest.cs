/*
 * Carries one profile id as a single 4-byte int. Serialize and Deserialize must stay in step,
 * because that int is the whole payload.
 */
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.MobileClient
{
	public class DeleteMobileClientProfileRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.DeleteMobileClientProfile;

		public int ProfileId { get; set; }

		public DeleteMobileClientProfileRequest() { }

		public DeleteMobileClientProfileRequest(int profileId)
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
