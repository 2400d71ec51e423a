/*
 * A request with an empty payload asks for the radio status configuration. The response sends the
 * profile list as an int count followed by each profile's own serialized bytes.
 */
using CylaVan.Objects.RadioStatus;
using BelneLin.Network;
using BelneLin.Helpers;
using System.Collections.Generic;
using System.IO;


namespace CylaVan.Objects.Commands.RadioStatus
{
	/// <summary>
	/// Запрос
	/// </summary>
	public class GetRadioStatusConfigRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.GetRadioStatusConfig;

		public override void Serialize(BinaryWriter writer)
		{
			// ничего не надо
		}

		public override void Deserialize(BinaryReader reader)
		{
			// ничего не надо
		}
	}

	public class GetRadioStatusConfigResponse : ResponseBase
	{
		private List<RadioStatusProfile> m_config = new List<RadioStatusProfile>();

		public List<RadioStatusProfile> Profiles
        {
			get => m_config;
			// The setter swaps in a caller's list. It must not be null when OnSerialize runs,
			// because Count is read first.
			set => m_config = value;
        }

		protected override void OnSerialize(BinaryWriter writer)
		{
			writer.Write(m_config.Count);
			foreach (var profile in m_config)
            {
				profile.Serialize(writer);
            }
		}

		protected override void OnDeserialize(BinaryReader reader)
		{
			// Clearing first makes deserializing into a reused response replace the old profiles
			// instead of appending to them.
			m_config.Clear();
			var cnt = reader.ReadInt32();
			for (var i = 0; i < cnt; i++)
			{
				m_config.Add(new RadioStatusProfile(reader));
			}
		}
	}
}
