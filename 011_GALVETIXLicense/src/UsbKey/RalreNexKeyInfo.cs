using System;
using System.Linq;

using GALVETIX.License.UsbKey.Client;

namespace GALVETIX.License.UsbKey
{
	/// <summary>
	/// Decoded information from the <see cref="SwiftDeviceGetKeyReply"/>
	/// </summary>
    public class RalreNexKeyInfo : IEquatable<RalreNexKeyInfo>
    {
		/// <summary>
		/// Number of hardware id bytes copied out of the decrypted data, starting at offset 12.
		/// </summary>
		private const byte c_hardwareIdSize = 12; // keySerialBytes - 24 bytes // 0x18
 
		/// <summary>
        /// Initializes a new instance of the <see cref="RalreNexKeyInfo"/> class from a decoded array.
        /// </summary>
        /// <param name="data">The decoded data.</param>
        internal RalreNexKeyInfo(byte[] data)
        {
			// Layout: session id little-endian at bytes 8..11, hardware id at 12..23. Data shorter
			// than 24 bytes throws.
			this.SessionId = SwiftFormatter.ReadLeUInt32(data, 8);

			// Encoded Serial Number bytes (24 bytes) - only 12 bytes are unique!!!
			this.HadwareId = new byte[c_hardwareIdSize];
			Array.Copy(data, 12, this.HadwareId, 0, c_hardwareIdSize);
        }

        internal uint SessionId { get; }

		public byte[] HadwareId { get; }

		internal static bool OwnKey(byte[] encryptedBytes, uint publicKey, uint sessionId, ushort crc,
			out byte[] keyBytes)
		{
			// The decryption input is publicKey XOR sessionId. The result is accepted only when
			// its CRC16 equals the CRC sent in the reply.
			keyBytes = RaidenCipher.RaidenDecipherB(encryptedBytes, 0, encryptedBytes.Length, c_keys, publicKey ^ sessionId);
			if (crc == (ushort)SwiftFormatter.calc_crc16(keyBytes, 0, keyBytes.Length))
				return true; // key OK
			return false; // hack detected
		}

		#region IEquatable impl
		/// <summary>
		///  Only <see cref="SessionId"/> and <see cref="HadwareId"/> are compared.
		/// </summary>
		public bool Equals(RalreNexKeyInfo other)
		{
			if (ReferenceEquals(other, null))
				return false;
			if (ReferenceEquals(this, other))
				return true;
			// Hardware ids are compared byte by byte, not by array reference.
			return this.SessionId == other.SessionId && this.HadwareId.SequenceEqual(other.HadwareId);
		}

		/// <summary>
		/// <see cref="Equals(RalreNexKeyInfo)"/>.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != this.GetType())
				return false;
			return Equals((RalreNexKeyInfo)obj);
		}

		/// <summary>
		/// <see cref="Equals(RalreNexKeyInfo)"/>.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = (int)this.SessionId;
				hashCode = (hashCode * 397) ^ (this.HadwareId != null ? this.HadwareId.GetHashCode() : 0);
				return hashCode;
			}
		}

		/// <summary>
		/// <see cref="Equals(RalreNexKeyInfo)"/>.
		/// </summary>
		public static bool operator ==(RalreNexKeyInfo left, RalreNexKeyInfo right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// <see cref="Equals(RalreNexKeyInfo)"/>.
		/// </summary>
		public static bool operator !=(RalreNexKeyInfo left, RalreNexKeyInfo right)
		{
			return !Equals(left, right);
		}
		#endregion

		// Values used by the decipher algorithm
		private static readonly uint[] c_keys = {0x00000000, 0x00000000, 0x00000000, 0x00000000};
		public override string ToString()
		{
			return $"Session: {SessionId}, Key: {BitConverter.ToString(HadwareId)}";
		}
	}
}
