/*
 * Sends a new radio status profile. The profile serializes itself, and the receiver rebuilds it
 * through the RadioStatusProfile reader constructor.
 */
using CylaVan.Objects.RadioStatus;
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.RadioStatus
{
	public class CreateRadioStatusProfileRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.CreateRadioStatusProfile;

		public RadioStatusProfile Profile { get; set; }

		public CreateRadioStatusProfileRequest() { }

		public CreateRadioStatusProfileRequest(RadioStatusProfile profile)
		{
			Profile = profile;
		}

		public override void Serialize(BinaryWriter writer)
		{
			// Profile must not be null here. Only the profile constructor sets it before sending.
			Profile.Serialize(writer);
		}

		public override void Deserialize(BinaryReader reader)
		{
			Profile = new RadioStatusProfile(reader);
		}
	}
}
