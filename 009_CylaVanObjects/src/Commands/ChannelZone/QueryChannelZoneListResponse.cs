using System.Collections.Generic;
using System.IO;
using BelneLin.Network;
using BelneLin.Status;

namespace CylaVan.Objects.Commands.ChannelZone
{
	/// <summary>
	/// [CMD: QUERY_CHANNEL_ZONE]
	/// [DSC: Server to Client: Query radio zone list response]
	/// </summary>
	public class QueryChannelZoneListResponse : ResponseBase
	{
		public List<RadioZone> Zones { get; set; } = new List<RadioZone>();

		/// <summary>
		/// OnSerialize() - (Server Only Method) - Serialization of message object for server
		/// </summary>
		/// <param name="writer"></param>
		protected override void OnSerialize(BinaryWriter writer)
		{
			// Count first, then each zone in order.
			writer.Write(Zones.Count);
			foreach (var s in Zones)
			{
				s.Serialize(writer);
			}
		}

		/// <summary>
		/// OnDeserialize() - (Client Only Method) - Deserialization of message object for client
		/// </summary>
		/// <param name="reader"></param>
		protected override void OnDeserialize(BinaryReader reader)
		{
			var count = reader.ReadInt32();
			// Replaces the list rather than clearing it, so a list held before is left unchanged.
			Zones = new List<RadioZone>();
			for (var i = 0; i < count; i++)
			{
				Zones.Add(new RadioZone(reader));
			}
		}
	}
}
