/*
 * Holds one GPS fix with required coordinates and four optional measurements, and stores it in a
 * flag-prefixed binary form. Serialize and Deserialize must handle the fields in the same order.
 */
using System.Text;
using BelneLin.Common;
using BelneLin.Swift.Data;
using System.IO;

namespace BelneLin.Swift.Data
{
	public class GPSData : ISerializableObject
	{
		public GPSData()
		{ 
		}

		/// <summary>
		/// Inverts the fixed-point coordinates made by SwiftRegion.Lat and Lon. For latitude, bit
		/// 31 is a sign flag over a 31-bit magnitude in units of 90/2^31 degrees; longitude is
		/// two's complement in units of 180/2^31 degrees.
		/// </summary>
		public GPSData(int latElement, int lonElement)
		{ 
			Latitude = ((latElement & 0x80000000) == 0) ? (4.190951585769653e-8 * latElement) : (-4.190951585769653e-8 * ((latElement) & 0x7FFFFFFF));
			Longitude = 8.381903171539307e-8 * lonElement;
		}

		private double m_latitude;
		public double Latitude
		{
			get { return m_latitude; }
			set { m_latitude = value; }
		}

		private double m_longitude;
		public double Longitude
		{
			get { return m_longitude; }
			set { m_longitude = value; }
		}

		private double? m_altitude;
		public double? Altitude
		{
			get { return m_altitude; }
			set { m_altitude = value; }
		}

		private double? m_radius;
		public double? Radius
		{
			get { return m_radius; }
			set { m_radius = value; }
		}

		private double? m_speedHor;
		public double? SpeedHor
		{
			get { return m_speedHor; }
			set { m_speedHor = value; }
		}

		private ushort? m_direction;
		public ushort? Direction
		{
			get { return m_direction; }
			set { m_direction = value; }
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Latitude: {0:0.0000000}", m_latitude);
			sb.AppendFormat(", Longitude: {0:0.0000000}", m_longitude);
			if (m_altitude.HasValue) sb.AppendFormat(", Altitude: {0:0.0}", m_altitude.Value);
			if (m_radius.HasValue) sb.AppendFormat(", Radius: {0:0.0}", m_radius.Value);
			if (m_direction.HasValue) sb.AppendFormat(", Direction: {0}", m_direction.Value);
			if (m_speedHor.HasValue) sb.AppendFormat(", Speed: {0:0.0}", m_speedHor.Value);
			return sb.ToString();
		}

		/// <summary>
		/// Each optional value is preceded by a presence flag and written only when present.
		/// </summary>
		public void Serialize(BinaryWriter writer)
		{
			writer.Write(Latitude);
			writer.Write(Longitude);
			writer.Write(Altitude.HasValue);
			if (Altitude.HasValue) writer.Write(Altitude.Value);
			writer.Write(Radius.HasValue);
			if (Radius.HasValue) writer.Write(Radius.Value);
			writer.Write(SpeedHor.HasValue);
			if (SpeedHor.HasValue) writer.Write(SpeedHor.Value);
			writer.Write(Direction.HasValue);
			if (Direction.HasValue) writer.Write(Direction.Value);
		}

		/// <summary>
		/// When a flag is false the property is left untouched, so a reused instance keeps its
		/// earlier value.
		/// </summary>
		public void Deserialize(BinaryReader reader)
		{
			Latitude = reader.ReadDouble();
			Longitude = reader.ReadDouble();
			if (reader.ReadBoolean()) Altitude = reader.ReadDouble();
			if (reader.ReadBoolean()) Radius = reader.ReadDouble();
			if (reader.ReadBoolean()) SpeedHor = reader.ReadDouble();
			if (reader.ReadBoolean()) Direction = reader.ReadUInt16();
		}
	}
}
