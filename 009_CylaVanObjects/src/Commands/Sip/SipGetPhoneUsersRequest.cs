/*
 * Asks for the phone user list; the request has no payload, so serialization writes and reads
 * nothing.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
	public class SipGetPhoneUsersRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.CmdSipGetPhoneUsers;

		public override void Serialize(BinaryWriter writer) { }

		public override void Deserialize(BinaryReader reader) { }
	}
}
