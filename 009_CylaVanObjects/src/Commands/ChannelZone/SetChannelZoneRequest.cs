using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.ChannelZone
{
	/// <summary>
	/// [CMD: SET_CHANNEL_ZONE]
	/// [DSC: Client to Server: Set radio zone request]
	/// </summary>
	public class SetChannelZoneRequest : RequestBase
	{
		/// <summary>
		/// Master Radio Unit id
		/// </summary>
		public Guid MasterId { get; set; }

		/// <summary>
		/// Slave Radio Zone index
		/// </summary>
		public short ZoneNo { get; set; }

		/// <summary>
		/// Slave Radio Channel index
		/// </summary>
		public short ChannelNo { get; set; }
		

		public SetChannelZoneRequest()
		{
		}


		public SetChannelZoneRequest(Guid masterId, short zoneNo, short channelNo)
		{
			MasterId = masterId;
			ZoneNo = zoneNo;
			ChannelNo = channelNo;
		}

		public override void Serialize(BinaryWriter writer)
		{
			// Layout is 16 Guid bytes, then zone and channel as 2-byte values, 20 bytes in all.
			writer.Write(MasterId.ToByteArray());
			writer.Write(ZoneNo);
			writer.Write(ChannelNo);
		}

		public override void Deserialize(BinaryReader reader)
		{
			// Must read the same 16 + 2 + 2 bytes in the written order.
			MasterId = new Guid(reader.ReadBytes(16));
			ZoneNo = reader.ReadInt16();
			ChannelNo = reader.ReadInt16();
		}

		/// <summary>
		/// Command
		/// </summary>
		public override CommandEnum Command
		{
			get { return CommandEnum.SET_CHANNEL_ZONE; }
		}
	}
}
