/*
 * Asks for the phone alias list; the request has no payload, so both serialization methods write
 * and read nothing.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
	public class SipGetPhoneAliasesRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.CmdSipGetPhoneAliases;

		public override void Serialize(BinaryWriter writer)
		{
		}

		public override void Deserialize(BinaryReader reader)
		{
		}
	}
}
