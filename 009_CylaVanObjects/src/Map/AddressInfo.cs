using System.IO;
using BelneLin;

namespace CylaVan.Objects.Map
{
	/// <summary>
	/// Address information describes an address, which should be placed in location structure.
	/// </summary>
	public class AddressInfo : IGpsObject
	{
		/// <summary>
		/// Gets or sets the full address. See BuildingAddress document for address format building rules.
		/// </summary>
		public string Address { get; set; } = string.Empty;

		/// <summary>
		/// Inits a new instance of the AddressInfo class.
		/// </summary>
		public AddressInfo() { }

		/// <summary>
		/// Gets or sets latitude.
		/// </summary>
		public double Latitude { get; set; }

		/// <summary>
		/// Gets or sets longitude.
		/// </summary>
		public double Longitude { get; set; }

		/// <summary>
		/// Check for empty location information collection.
		/// </summary>
		public bool IsEmpty => (Latitude == 0 && Longitude == 0);

		/// <summary>
		/// Serializes data.
		/// </summary>
		/// <param name="writer">BinaryWriter, which should be used for serialization.</param>
		public void Serialize(BinaryWriter writer)
		{
			// Field order must match Deserialize; the address string is length-prefixed by
			// BinaryWriter.
			writer.Write(Address);
			writer.Write(Latitude);
			writer.Write(Longitude);
		}

		/// <summary>
		/// Deserializes data.
		/// </summary>
		/// <param name="reader">BinaryReader, which should be used for deserialization.</param>
		public void Deserialize(BinaryReader reader)
		{
			Address = reader.ReadString();
			Latitude = reader.ReadDouble();
			Longitude = reader.ReadDouble();
		}
	}
}
