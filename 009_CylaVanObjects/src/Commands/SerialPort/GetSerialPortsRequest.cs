/*
 * A request with an empty payload asks for the serial port list. The response sends the ports as
 * an int count followed by each SerialPortConfig's own bytes, and the receiver rebuilds them
 * through the reader constructor.
 */
using System;
using BelneLin.Network;
using System.IO;
using CylaVan.Objects.SerialPort;
using System.Collections.Generic;

namespace CylaVan.Objects.Commands.SerialPort
{
	/// <summary>
	/// Запрос списка последовательных портов
	/// </summary>
	public class GetSerialPortsRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.GetSerialPortsRequest;
		
		public override void Serialize(BinaryWriter writer)
		{
			//ничего не надо
		}

		public override void Deserialize(BinaryReader reader)
		{
			//ничего не надо
		}
	}

	public class GetSerialPortsResponse : ResponseBase
	{
		/// <summary>
		/// The list is readonly and exposed without a setter, so callers add ports to this instance
		/// and OnDeserialize refills it in place.
		/// </summary>
		private readonly List<SerialPortConfig> m_serialPorts = new List<SerialPortConfig>();

		public List <SerialPortConfig> SerialPorts => m_serialPorts;

		protected override void OnSerialize(BinaryWriter writer)
		{
			writer.Write(m_serialPorts.Count);
			foreach (var serialPort in m_serialPorts)
			{
				serialPort.Serialize(writer);
			}
			
		}

		protected override void OnDeserialize(BinaryReader reader)
		{
			var cnt = reader.ReadInt32();
			// Clearing keeps a reused response from collecting ports from earlier reads.
			m_serialPorts.Clear();
			for (int i = 0; i < cnt; i++)
			{
				m_serialPorts.Add(new SerialPortConfig(reader));
			}
		}
	}
}
