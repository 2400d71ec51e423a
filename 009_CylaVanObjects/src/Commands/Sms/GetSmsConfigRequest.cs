/*
 * A request with an empty payload asks for the SMS configuration. The response carries one
 * SmsConfig that writes its own bytes and is rebuilt through its reader constructor.
 */
using BelneLin.Network;
using System.IO;
using BelneLin.Helpers;
using CylaVan.Objects.Sms;

namespace CylaVan.Objects.Commands.Sms
{
	/// <summary>
	/// Запрос конфигурации СМС
	/// </summary>
	public class GetSmsConfigRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.GetSmsConfigRequest;

		public override void Serialize(BinaryWriter writer)
		{
			//ничего не надо
		}

		public override void Deserialize(BinaryReader reader)
		{
			//ничего не надо
		}
	}

	public class GetSmsConfigResponse : ResponseBase
	{
		/// <summary>
		/// The default instance lets a response be serialized even if the config was never
		/// assigned.
		/// </summary>
		private SmsConfig m_sc = new SmsConfig();

		/// <summary>
		/// конфигурация СМС
		/// </summary>
		public SmsConfig SmsConfigs { get => m_sc; set => m_sc = value;}

		protected override void OnSerialize(BinaryWriter writer)
		{
			m_sc.Serialize(writer);
		}

		protected override void OnDeserialize(BinaryReader reader)
		{
			// Reading replaces the config object rather than filling the existing one.
			m_sc = new SmsConfig(reader);
		}
	}
}
