/*
 * Request to reset the lone worker dispatcher with no payload. Only its Command value is
 * meaningful.
 */
using System.IO;

using BelneLin.Network;
using BelneLin.Helpers;

namespace CylaVan.Objects.Commands.Policies
{
	public class ResetLoneWorkerDispatcherRequest : RequestBase
	{
		public override CommandEnum Command { get { return CommandEnum.ResetLoneWorkerDispatcher; } }
		public override void Serialize(BinaryWriter writer) { }
		public override void Deserialize(BinaryReader reader) { }
	}
}
