/*
 * Holds one network packet, meaning the header fields plus the payload, built either from values
 * before sending or from a received buffer. Static helpers write TCP and UDP headers, and the high
 * bit of the first header word tells the two apart when parsing. Decrypt and Decompress replace
 * Data in place and clear their flag, so a second call does nothing.
 */
using System;
using System.Diagnostics;
using BelneLin.Logger;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using BelneLin.Common;
using System.IO;
using System.IO.Compression;

namespace BelneLin.Network
{
	/// <summary>
	/// Content of the network packet.
	/// Header (10 bytes):
	///   Length or message id (high bit set for udp)   4 bytes
	///   RequestID                                     2 bytes
	///   Command with encrypted/compressed flags       4 bytes
	/// followed by the data.
	/// </summary>
	public class NetworkCommand
	{
		public const int C_HEADER_SIZE = 10;

		/// <summary>
		/// Set only by a constructor; Decrypt, Decompress and the Data setter leave it alone, so
		/// DataLenght keeps the header or original length.
		/// </summary>
		private int m_dataLenght              = 0;
		private int m_messageId               = 0;

		private ushort m_requestId;
		private CommandEnum m_command = CommandEnum.SyncRequest;
		private byte[] m_data;
		private int m_clientId;
		private bool m_encrypted;
		private bool m_compressed;
		private bool m_redirected;

		#region ctor 

		/// <summary>
		/// Network command
		/// </summary>
		/// <param name="command"></param>
		/// <param name="clientId"></param>
		/// <param name="requestId"></param>
		/// <param name="data"></param>
		public NetworkCommand( CommandEnum command, int clientId, ushort requestId, byte[] data )
		{
			// data must not be null, since its Length is read here; both flags start cleared and
			// the message id stays 0.
			m_dataLenght   = data.Length;
			m_requestId    = requestId;
			m_command      = command;
			m_encrypted    = false;
			m_compressed   = false;
			m_data         = data;
			m_clientId     = clientId;
		}

		

		public NetworkCommand( byte[] buffer, int clientId )
		{
			// A null or short buffer leaves every field at its default: Data stays null, Command
			// stays SyncRequest and ClientID stays 0.
			if ( buffer == null || buffer.Length < C_HEADER_SIZE )
				return;
			uint tmp = ConverterBinaryLE.ReadUInt32( buffer, 0 );  // length or message id
			// High bit set means UDP: the low 31 bits are the message id and the payload is the
			// rest of the buffer, so a 30-byte buffer gives 20 data bytes.
			if ( (tmp & 0x8000_0000) != 0 )
			{
				m_messageId = (int)tmp & 0x7FFF_FFFF; // drop message flag
				m_dataLenght = buffer.Length - C_HEADER_SIZE;
				m_data = new byte[m_dataLenght];
				Buffer.BlockCopy( buffer, C_HEADER_SIZE, m_data, 0, m_dataLenght );
			}
			else
			{
				m_messageId  = 0;
				// TCP: the word is the payload length, and only a zero-filled array of that size
				// is allocated; no payload bytes are copied here.
				m_dataLenght = (int)tmp & 0x7FFF_FFFF;
				m_data       = new byte[m_dataLenght];
			}
			m_requestId     = ConverterBinaryLE.ReadUInt16( buffer, 4 );
			uint command    = ConverterBinaryLE.ReadUInt32( buffer, 6 );
			// The low 28 bits are the command, bit 31 marks encryption and bit 30 compression;
			// 0xC000_0007 gives command 7, encrypted and compressed.
			m_command       =(CommandEnum)( command & 0x0FFF_FFFF );
			m_encrypted     = ( command & 0x8000_0000 ) != 0;
			m_compressed    = ( command & 0x4000_0000 ) != 0;
			m_clientId      = clientId;
		}

		#endregion

		#region Properties 

		private static byte[] m_emptyData = new byte[0];
		public static byte[] EmptyData
		{
			get
			{
				return m_emptyData;
			}
		}

		internal static byte[] GetPacketHeaderTcp( int dataLength, ushort requestId, CommandEnum cmd, bool encrypted, bool compressed )
		{
			byte[] result = new byte[C_HEADER_SIZE];  // length, request id and command

			// Clearing the high bit is what marks the header as TCP for the parser; the command is
			// cut to 28 bits so it keeps clear of the flag bits.
			ConverterBinaryLE.WriteUInt32( result, 0,( uint )( dataLength & 0x7FFF_FFFF ) );
			ConverterBinaryLE.WriteUInt16( result, 4, requestId );
			uint com = (uint)cmd & 0x0FFF_FFFF;
			if ( encrypted )
				com |= 0x8000_0000;
			if ( compressed )
				com |= 0x4000_0000;
			ConverterBinaryLE.WriteInt32( result, 6, com );
			return result;
		}
		internal static byte[] GetPacketHeaderUdp( int messageId, ushort requestId, CommandEnum cmd, bool encrypted, bool compressed )
		{
			byte[] result = new byte[C_HEADER_SIZE];  // message id, request id and command

			// & binds tighter than |, so the id is cut to 31 bits before the UDP flag is set:
			// message id 5 becomes 0x8000_0005.
			ConverterBinaryLE.WriteUInt32( result, 0,( uint )( messageId & 0x7FFF_FFFF|0x8000_0000 ) );
			ConverterBinaryLE.WriteUInt16( result, 4, requestId );
			uint com =  (uint)cmd& 0x7fff_ffff;
			if ( encrypted )
				com |= 0x8000_0000;
			if ( compressed )
				com |= 0x4000_0000;
			ConverterBinaryLE.WriteInt32( result, 6, com );
			return result;
		}

		/// <summary>
		/// Length of the data in message
		/// </summary>
		public int DataLenght
		{
			get
			{
				return m_dataLenght;
			}
		}

		/// <summary>
		/// Message id for udp
		/// </summary>
		internal int MessageId
		{
			get
			{
				return m_messageId;
			}
		}

		/// <summary>
		/// Request ID used for a pair of request/response
		/// </summary>
		public ushort RequestID
		{
			get
			{
				return m_requestId;
			}
		}
		public CommandEnum Command
		{
			get
			{
				return m_command;
			}
		}

		public byte[] Data
		{
			get
			{
				return m_data;
			}
			internal set
			{
				m_data = value;
			}
		}
		public int ClientID
		{
			get
			{
				return m_clientId;
			}
		}
		public bool IsEncryped
		{
			get
			{
				return m_encrypted;
			}
		}
		public bool IsCompressed
		{
			get
			{
				return m_compressed;
			}
		}


		/// <summary>
		/// Does nothing when the data is unencrypted or empty; clearing the flag stops a second
		/// call from decrypting again.
		/// </summary>
		public void Decrypt( ICrypter crypter )
		{
			if ( !m_encrypted || m_data.Length == 0 )
				return;
			m_data = crypter.Decrypt( m_data, m_clientId );
			m_encrypted = false;
		}

		/// <summary>
		/// An empty array is returned as is. The Deflate stream must be disposed before ToArray,
		/// since disposing writes the final block.
		/// </summary>
		public static byte[] Compress( byte[] data )
		{
			if ( data.Length == 0 )
				return data;
			using ( var memStream = new MemoryStream( data ) )
			{
				using ( var memCompressed = new MemoryStream( ) )
				{
					using ( DeflateStream zipStream = new DeflateStream( memCompressed, CompressionMode.Compress ) )
					{
						memStream.CopyTo( zipStream );
					}
					return memCompressed.ToArray( );
				}
			}
		}
		public void Decompress(  )
		{
			if ( !m_compressed || m_data.Length == 0 )
				return;
			using ( var memCompressed = new MemoryStream( m_data ) )
			{
				using ( var memUncompressed = new MemoryStream( ) )
				{
					using ( DeflateStream zipStream = new DeflateStream( memCompressed, CompressionMode.Decompress ) )
					{
						zipStream.CopyTo( memUncompressed );
					}
					var data = memUncompressed.ToArray( );
					m_data = data;
					m_compressed = false;
				}
			}
		}

		public bool Redirected
		{
			get
			{
				return m_redirected;
			}
			set
			{
				m_redirected = value;
			}
		}

		public string Dump()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine( "Command Type: " + m_command.ToString( ) );
			// Printed only when non-zero, so TCP commands omit this line.
			if ( m_messageId != 0 )
				sb.AppendLine( "Message ID: " + m_messageId.ToString( ) );
			sb.AppendLine( "Request ID: " + m_requestId.ToString( ) );
			sb.AppendLine( "Encrypted: " + m_encrypted.ToString( ) );
			sb.AppendLine( "Compressed: " + m_compressed.ToString( ) );
			sb.AppendLine( "Data Length: " + m_dataLenght.ToString( ) );
			return sb.ToString( );
		}

		#endregion

		internal static void Trace( string action, Socket socket, NetworkCommand command )
		{
			// Commands whose ProtocolFlag bits equal Tracer are never traced; others are written
			// only when that trace category is on.
			if ( ( command.Command & CommandEnum.ProtocolFlag ) == CommandEnum.Tracer )
				return;

			if ( Tracer.IsTrace( "RALRENEX" ) )
				Tracer.Write( "RALRENEX", action, socket?.RemoteEndPoint?.ToString( ), string.Empty, command.Dump( ) );
		}


		string m_dump;
		/// <summary>
		/// Built once and cached; every field it prints is set only in a constructor, so the text
		/// stays current. Request id 0 is labelled async, any other id sync.
		/// </summary>
		public string GetDump( )
		{
			if ( m_dump == null )
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("=================================");
				sb.AppendFormat("Client ID: {0}", m_clientId);
				sb.AppendLine();
				sb.AppendFormat("Data Lenght: {0}", m_dataLenght);
				sb.AppendLine();
				sb.AppendFormat("Client Request ID: {0}", m_requestId);
				sb.AppendLine();
				sb.AppendFormat(m_requestId == 0 ? "Async command" : "Sync command");
				sb.AppendLine();
				sb.AppendFormat("Command Name: {0}", (m_command.ToString()));
				sb.AppendLine();
				sb.AppendLine("=================================");
				sb.AppendLine();
				m_dump = sb.ToString( );
			}
			return m_dump;
		}
	}
}
