using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.MobileClient
{
	/// <summary>
	/// Запрос
	/// </summary>
	public class GetMobileClientConfigRequest : RequestBase
	{
		/// <summary>
		/// Request with an empty body; the command code alone identifies it.
		/// </summary>
		public override CommandEnum Command => CommandEnum.GetMobileClientConfig;

		public override void Serialize(BinaryWriter writer)
		{
			// ничего не надо
		}

		public override void Deserialize(BinaryReader reader)
		{
			// ничего не надо
		}
	}
}
