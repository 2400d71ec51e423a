using System;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.ChannelZone
{
	/// <summary>
	/// [CMD: QUERY_CHANNEL_ZONE]
	/// [DSC: Client to Server: Query radio zone list request]
	/// </summary>
	public class QueryChannelZoneListRequest : RequestBase
	{
		/// <summary>
		/// MasterId - ID of Master Radio Unit
		/// </summary>
		public Guid MasterId { get; set; }

		public QueryChannelZoneListRequest()
		{
		}

		public QueryChannelZoneListRequest(Guid masterId)
		{
			MasterId = masterId;
		}

		public override void Serialize(System.IO.BinaryWriter writer)
		{
			// A Guid is always 16 bytes, so the reader takes exactly 16.
			writer.Write(MasterId.ToByteArray());
		}

		public override void Deserialize(System.IO.BinaryReader reader)
		{
			// Reads the 16 bytes written by ToByteArray in the same byte order.
			MasterId = new Guid(reader.ReadBytes(16));
		}

		/// <summary>
		/// Command
		/// </summary>
		public override CommandEnum Command
		{
			get { return CommandEnum.QUERY_CHANNEL_ZONE; }
		}
	}
}
