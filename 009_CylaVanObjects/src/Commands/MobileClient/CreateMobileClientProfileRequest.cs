/*
 * Sends a new mobile client profile. The profile writes its own bytes and is rebuilt from them on
 * the other side, so the request adds no framing of its own.
 */
using CylaVan.Objects.Profiles.MobileClientProfiles;
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.MobileClient
{
	public class CreateMobileClientProfileRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.CreateMobileClientProfile;

		public MobileClientProfile Profile { get; set; }

		public CreateMobileClientProfileRequest() { }

		public CreateMobileClientProfileRequest(MobileClientProfile profile)
		{
			Profile = profile;
		}

		public override void Serialize(BinaryWriter writer)
		{
			// Profile must be set first. The parameterless constructor leaves it null, and that
			// constructor is meant only for Deserialize.
			Profile.Serialize(writer);
		}

		public override void Deserialize(BinaryReader reader)
		{
			Profile = new MobileClientProfile(reader);
		}
	}
}
