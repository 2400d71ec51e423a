/*
 * Request for the list of devices with no payload. Only its Command identifies it on the wire.
 */
using System.IO;

using BelneLin.Network;
using BelneLin.Helpers;

namespace CylaVan.Objects.Commands.Devices
{
	/// <summary>Сообщение получение списка устройств.</summary>
    public class GetDevicesRequest : RequestBase
	{
		public override CommandEnum Command { get { return CommandEnum.RequestDevice; } }
		public override void Serialize(BinaryWriter writer) { }
		public override void Deserialize(BinaryReader reader) { }
	}
}
