/*
 * Sends a changed radio status profile. The profile serializes itself, and the receiver rebuilds
 * it from the stream through its reader constructor.
 */
using CylaVan.Objects.RadioStatus;
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.RadioStatus
{
	public class UpdateRadioStatusProfileRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.UpdateRadioStatusProfile;

		public RadioStatusProfile Profile { get; set; }

		public UpdateRadioStatusProfileRequest() { }

		public UpdateRadioStatusProfileRequest(RadioStatusProfile profile)
		{
			Profile = profile;
		}

		public override void Serialize(BinaryWriter writer)
		{
			// Profile must be set first, either by the profile constructor or by the property.
			Profile.Serialize(writer);
		}

		public override void Deserialize(BinaryReader reader)
		{
			Profile = new RadioStatusProfile(reader);
		}
	}
}
