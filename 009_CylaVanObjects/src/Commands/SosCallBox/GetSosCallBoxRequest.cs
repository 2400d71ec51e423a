/*
 * A request with an empty payload asks for SOS call box data. The response holds incoming entries
 * grouped into lists keyed by box number. On the wire, only group and entry counts frame the
 * entries, so the receiver regroups them by each entry's own BoxNumber.
 */
using System;
using BelneLin.Network;
using System.IO;
using CylaVan.Objects.Map.SosCallBox;
using BelneLin.Helpers;
using System.Collections.Generic;

namespace CylaVan.Objects.Commands.SosCallBox
{

	public class GetSosCallBoxRequest : RequestBase
	{
		public override CommandEnum Command
		{
			get { return CommandEnum.GetSosCallBoxRequest; }
		}

		public override void Serialize(BinaryWriter writer)
		{
			//ничего не надо
		}

		public override void Deserialize(BinaryReader reader)
		{
			//ничего не надо
		}
	}

	public class GetSosCallBoxResponse : ResponseBase
	{
		private readonly Dictionary<string, List<BaseSosCallBoxIncoming>> m_infos = new Dictionary<string, List<BaseSosCallBoxIncoming>>();
		public Dictionary<string, List<BaseSosCallBoxIncoming>> Infos => m_infos;

		/// <summary>
		/// Adds the entry to its box's list, and creates the list the first time a box number
		/// appears.
		/// </summary>
		private void addOrUpdate(BaseSosCallBoxIncoming cmd)
		{
			List<BaseSosCallBoxIncoming> handlers;
			if (m_infos.TryGetValue(cmd.BoxNumber, out handlers))
                handlers.Add(cmd);
			else
            {
				m_infos[cmd.BoxNumber] = new List<BaseSosCallBoxIncoming>();
				m_infos[cmd.BoxNumber].Add(cmd);
            }
		}


		protected override void OnSerialize(BinaryWriter writer)
		{
			// Keys are not written. For example, boxes "1" with two entries and "2" with one give
			// 2, then 2 and two entries, then 1 and one entry.
			writer.Write(m_infos.Count);
			foreach (var pair in m_infos)
			{
				writer.Write(pair.Value.Count);
				foreach (var cmd in pair.Value)
				{
					cmd.Serialize(writer);
				}
			}
		}

		protected override void OnDeserialize(BinaryReader reader)
        {
			this.m_infos.Clear();
			var cntKeys = reader.ReadInt32();
			for (var i = 0; i < cntKeys; i++)
			{
				var cntInfos = reader.ReadInt32();
				for (var j = 0; j < cntInfos; j++)
				{
					// Each entry is built by the BaseSosCallBox factory, which chooses the
					// concrete type from the stream.
					var sosAsset = BaseSosCallBox.Create(reader);
					// Outgoing entries are still read, so the stream stays aligned, but they are
					// dropped. Only incoming ones reach the dictionary.
					if (sosAsset.IsOutgoing) continue;
					addOrUpdate(sosAsset as BaseSosCallBoxIncoming);
                }
            }
		}
	}
}
