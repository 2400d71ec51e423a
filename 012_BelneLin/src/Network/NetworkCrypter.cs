/*
 * Encrypts and decrypts bytes with the TEA block cipher under a 128-bit key held in four fields,
 * with string overloads that wrap the bytes in UTF-8 and Base64. Encrypt writes the original
 * length as a 4-byte prefix and zero-pads the input to whole 8-byte blocks; Decrypt reads the
 * prefix back to size its output, which drops the padding.
 */
using BelneLin.Common;
using System;
using System.Text;

namespace BelneLin.Network
{
	public class NetworkCrypter : ICrypter
	{
		private uint k0 = 0xED890564;
		private uint k1 = 0xFE2578AC;
		private uint k2 = 0x764398C1;
		private uint k3 = 0x3F4079E2;
		public static NetworkCrypter Default { get; } = new NetworkCrypter();

		public string Encrypt( string value, int? id = null )
		{
			// Null or empty text yields an empty string without encrypting.
			if ( string.IsNullOrEmpty( value ) )
				return string.Empty;

			return Convert.ToBase64String( Encrypt( Encoding.UTF8.GetBytes( value ), id ) );
		}

		public string Decrypt( string value, int? id = null )
		{
			if ( string.IsNullOrEmpty( value ) )
				return string.Empty;
			return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(value), id));
		}

		public byte[] Encrypt( byte[] data, int? id = null )
		{
			// Rounds up to a multiple of 8 and adds the 4-byte prefix: 13 bytes give 16 + 4 = 20.
			var outLength = data.Length / 8 * 8;
			if (outLength<data.Length)
				outLength += 8;
			outLength += 4;

			var cbytes = new byte[ outLength ];
			ConverterBinaryLE.WriteInt32(cbytes, 0, (uint)data.Length);

			uint sum;
			const uint delta = 0x9e3779b9;

			for ( int a = 0; a < outLength - 4; a += 8 )
			{
				// Bytes past the end of data read as zero, which pads the last block.
				var y = readInt(data, a + 0);
				var z = readInt(data, a + 4);
				sum = 0;

				for ( int i = 0; i < 32; i++ )
				{
					sum += delta;
					y += ( ( z << 4 ) + k0 ) ^ ( z + sum ) ^ ( ( z >> 5 ) + k1 );
					z += ( ( y << 4 ) + k2 ) ^ ( y + sum ) ^ ( ( y >> 5 ) + k3 );
				}
				// Shifted by 4 so that the blocks follow the length prefix.
				writeInt(cbytes, a + 4, y);
				writeInt(cbytes, a + 8, z);
			}

			return cbytes;
		}
		public byte[] Decrypt( byte[] data, int? id = null )
		{
			var origLength = ConverterBinaryLE.ReadInt32( data, 0 );
			var length = data.Length;
			// A negative prefix, or one longer than the data after it, throws ArgumentException.
			if ( origLength < 0 || origLength > length - 4 )
				throw new ArgumentException( "Encrypted data length is invalid", nameof( data ) );
			var cbytes = new byte[ origLength ];
			const uint delta = 0x9e3779b9;
			// Equals 32 times delta modulo 2^32, the sum Encrypt ends on, so the rounds run in
			// reverse.
			const uint sum = 0xc6ef3720;
			for ( int a = 4; a < length ; a += 8 )
			{
				var y = readInt(data, a + 0);
				var z = readInt(data, a + 4);
				uint ss = sum;

				for ( int i = 0; i < 32; i++ )
				{
					z -= ( ( y << 4 ) + k2 ) ^ ( y + ss ) ^ ( ( y >> 5 ) + k3 );
					y -= ( ( z << 4 ) + k0 ) ^ ( z + ss ) ^ ( ( z >> 5 ) + k1 );
					ss -= delta;
				}
				// writeInt skips bytes past origLength, which drops the padding: with prefix 13,
				// only the first byte of the second block's z is kept.
				writeInt(cbytes, a - 4, y);
				writeInt(cbytes, a, z);
			}

			return cbytes;
		}

		private uint readInt( byte[] data, int offset )
		{
			uint result = 0;
			for ( int i = 0; i < 4; i++ )
			{
				result <<= 8;
				if ( offset + i < data.Length )
					result |= data[offset + i];
			}
			return result;
		}

		private void writeInt( byte[] data, int offset, uint value )
		{
			for ( int i = 0; i < 4; i++ )
			{
				if ( offset + 3 - i < data.Length )
					data[ offset + 3 - i ] = (byte)(value&0xFF);
				value >>= 8;
			}
		}

		public byte[] AddClient(int clientId)
		{
			throw new NotSupportedException( );
		}

		public byte[] AddServer(byte[] data)
		{
			throw new NotSupportedException( );
		}

		public void SetClientsKey(int clientId, byte[] data)
		{
			throw new NotSupportedException( );
		}
	}
}
