/*
 * Writes and reads IP addresses and endpoints in binary as one length byte and the raw address
 * bytes, followed for endpoints by a two-byte port.
 */
using System.IO;
using System.Net;

namespace BelneLin.Common
{
	public static class SerializeHelper
	{
		public static void SerializeIPAddress(this BinaryWriter writer, IPAddress address)
		{
			var counterBytes = address.GetAddressBytes();

			writer.Write((byte)counterBytes.Length);
			writer.Write(counterBytes);
		}

		public static IPAddress DeserializeIPAddress(this BinaryReader reader)
		{
			int counterBytes = reader.ReadByte();

			// A length other than 4 or 16 makes the IPAddress constructor throw.
			return new IPAddress(reader.ReadBytes(counterBytes));
		}

		public static void SerializeIPEndPoint(BinaryWriter writer, IPEndPoint endPoint)
		{
			SerializeIPAddress(writer, endPoint.Address);
			writer.Write((ushort)endPoint.Port);
		}

		public static IPEndPoint DeserializeIPEndPoint(BinaryReader reader)
		{
			// C# evaluates arguments left to right, so the address is read before the port,
			// matching the write order.
			return new IPEndPoint(DeserializeIPAddress(reader), reader.ReadUInt16());
		}
	}
}
