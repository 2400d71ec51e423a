/*
 * Carries a CapacityPlusInfo payload for the capacity-info update command, writing and reading it
 * through the payload's own Serialize and Deserialize.
 */
using System.IO;
using BelneLin.Network;
using BelneLin.Status;

namespace CylaVan.Objects.Commands.Capacity
{
	public class UpdateCapacityInfoRequest : RequestBase
	{
		public override CommandEnum Command { get { return CommandEnum.CapacityInfoUpdate; } }

		public UpdateCapacityInfoRequest() { }
		public UpdateCapacityInfoRequest(CapacityPlusInfo capacity)
		{
			Capacity = capacity;
		}

		public CapacityPlusInfo Capacity { get; set; }

		public override void Serialize(BinaryWriter writer)
		{
			Capacity.Serialize(writer);
		}

		public override void Deserialize(BinaryReader reader)
		{
			// A fresh instance is created before reading, so any earlier Capacity object is
			// replaced rather than overwritten.
			Capacity = new CapacityPlusInfo();
			Capacity.Deserialize(reader);
		}
	}
}
