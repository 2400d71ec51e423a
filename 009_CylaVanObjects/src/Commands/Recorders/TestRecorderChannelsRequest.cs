using BelneLin.Network;
using System.IO;
using System.Collections.Generic;

namespace CylaVan.Objects.Commands.Recorders
{
	/// <summary>
	/// Запрос к записывающему устройству для получения информации о каналах
	/// </summary>
	public class TestRecorderChannelsRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.TestRecorderChannelsRequest;

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public TestRecorderChannelsRequest() { }

		/// <summary>
		/// Конструктор с параметрами
		/// </summary>
		/// <param name="ip">ip адрес</param>
		/// <param name="port">порт</param>
		public TestRecorderChannelsRequest(string ip, ushort port)
		{
			m_ip = ip;
			m_port = port;
		}

		/// <summary>
		/// Starts empty so a default-constructed request can be serialized without a null string.
		/// </summary>
		private string m_ip = string.Empty;
		private ushort m_port;

		public ushort Port => m_port;
		public string IP => m_ip;

		///<inheritdoc/>
		public override void Serialize(BinaryWriter writer)
		{
			writer.Write(m_ip);
			// The port is written as two bytes, ushort, range 0 to 65535.
			writer.Write(m_port);
		}

		///<inheritdoc/>
		public override void Deserialize(BinaryReader reader)
		{
			m_ip = reader.ReadString();
			m_port = reader.ReadUInt16();
		}
	}

	/// <summary>
	/// Ответ на запрос TestRecorderChannelsRequest - список каналов
	/// </summary>
	public class TestRecorderChannelsResponse : ResponseBase
	{
		/// <summary>
		/// Body is an Int32 count followed by that many Int32 channel numbers.
		/// </summary>
		private List<int> m_channels = new List<int>();

		/// <summary>
		/// The setter accepts any list; a null list would make OnSerialize throw.
		/// </summary>
		public List<int> Channels
		{
			get => m_channels;
			set => m_channels = value;
		}

		///<inheritdoc/>
		protected override void OnSerialize(BinaryWriter writer)
		{
			writer.Write(m_channels.Count);
			foreach (var ch in m_channels)
			{
				writer.Write(ch);
			}
		}

		///<inheritdoc/>
		protected override void OnDeserialize(BinaryReader reader)
		{
			var cnt = reader.ReadInt32();
			m_channels.Clear();
			for (int i = 0; i < cnt; i++)
			{
				m_channels.Add(reader.ReadInt32());
			}
		}
	}
}
