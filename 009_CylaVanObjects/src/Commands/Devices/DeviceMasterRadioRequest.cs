using System.IO;

using BelneLin.Network;

namespace CylaVan.Objects.Commands.Devices
{
	/// <summary>
	/// This class is used to request device master radio
	/// </summary>
	public class DeviceMasterRadioRequest : RequestBase
	{
		/// <summary>
		/// Gets Command for Request DeviceMasterRadio
		/// </summary>
		public override CommandEnum Command
		{
			// Fixed command code the server uses to route this request to the master-radio lookup.
			get { return CommandEnum.DeviceMasterRadioRequest; }
		}

		/// <summary>
		/// Gets or Sets DeviceID
		/// </summary>
		public int DeviceID { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public DeviceMasterRadioRequest()
		{
		}

		/// <summary>
		/// Constructor with input deviceId
		/// </summary>
		/// <param name="deviceId"></param>
		public DeviceMasterRadioRequest(int deviceId)
		{
			// Sets the device whose master radio is being looked up.
			DeviceID = deviceId;
		}

		/// <summary>
		/// Serialize the object
		/// </summary>
		/// <param name="writer">IO Stream writer</param>
		public override void Serialize(BinaryWriter writer)
		{
			// The payload is only the device id as a 4-byte integer; Deserialize must read exactly
			// that.
			writer.Write(DeviceID);
		}

		/// <summary>
        /// Deserialize the object
        /// </summary>
        /// <param name="reader">IO Stream reader</param>
        public override void Deserialize(BinaryReader reader)
        {
			DeviceID = reader.ReadInt32();
        }
	}
}
