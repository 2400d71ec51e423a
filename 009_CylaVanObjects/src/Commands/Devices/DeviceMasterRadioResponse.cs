using System;
using System.IO;

namespace CylaVan.Objects.Commands.Devices
{
	/// <summary>
	/// This class is used to respond with the device master radio
	/// </summary>
	public class DeviceMasterRadioResponse : ResponseBase
	{
		/// <summary>
		/// Gets or Sets MasterRadioID
		/// </summary>
		public Guid MasterRadioID { get; set; }

		/// <summary>
		/// OnSerialize for derived child class
		/// </summary>
		/// <param name="writer"></param>
		protected override void OnSerialize(BinaryWriter writer)
		{
			// The Guid is written as its 16 raw bytes with no length prefix, so the reader must
			// take exactly 16 bytes back.
			writer.Write(MasterRadioID.ToByteArray());
		}

		/// <summary>
		/// OnDeserialize for derived child class
		/// </summary>
		/// <param name="reader"></param>
		protected override void OnDeserialize(BinaryReader reader)
		{
			// A short stream yields fewer than 16 bytes and the Guid constructor throws.
			MasterRadioID = new Guid(reader.ReadBytes(16));
		}
	}
}
