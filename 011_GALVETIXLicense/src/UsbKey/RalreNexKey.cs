using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;

using GALVETIX.License.UsbKey.Client;
using GALVETIX.License.UsbKey.Client.Messages.DeviceOperatios.ExternalMemory;
using GALVETIX.License.UsbKey.Client.Messages.DeviceOperatios.Key;
using GALVETIX.License.UsbKey.Driver.Hid;
using GALVETIX.License.UsbKey.Exceptions;
using GALVETIX.License.UsbKey.Info;
using GALVETIX.License.UsbKey.Other;
using UsbHid;
using UsbHid.USB;
using UsbHid.USB.Classes;

namespace GALVETIX.License.UsbKey
{
	/// <summary>
	/// Represents a USB key of 1Key product.
	/// </summary>
	/// <remarks>Allocates system resources. Implements <see cref="IDisposable"/>.</remarks>
	/// <example>See a code example in <see cref="SwiftClient"/> class.</example>
	public class RalreNexKey : IDisposable
	{
		/// <summary>
		/// EnumerateDevices returns only HID devices with this vendor/product pair and a non-null
		/// serial number.
		/// </summary>
		private const ushort Vid = 0x16C0;
		private const ushort Pid = 0x1C0E;

		/// <summary>
		/// Size of the user data region in bytes. It bounds both the read buffer and the largest
		/// array WriteUserData accepts.
		/// </summary>
		private const uint UserDataSize = 12288;

		/// <summary>
		/// Initializes a new instance of the <see cref="RalreNexKey"/> class on the given device handle.
		/// </summary>
		/// <param name="client">An open session of an appropried type.</param>
		/// <param name="info">Device information.</param>
		private RalreNexKey(SwiftClient client, SwiftDeviceInfo info)
		{
			this.Info = info;
			this.m_client = client;
		}

		/// <summary>
		/// Gets the device information.
		/// </summary>
		public SwiftDeviceInfo Info { get; }

		/// <summary>
		/// Gets the key product information.
		/// </summary>
		public RalreNexKeyInfo KeyInfo { get; private set; }

		/// <summary>
		/// Gets or sets guard time for the device. It should not exceed 1024 seconds. This is whole seconds part of the guard time.
		/// Default value is 180.
		/// </summary>
		public ushort TimeGuard
		{
			get { return this.m_timeGuard; }
			set
			{
				// Zero is rejected here. Stop puts a guard time of 0 straight into its request and
				// does not go through this setter.
				if (value < 1)
					throw new ArgumentOutOfRangeException(nameof(value), value, "TimeGuard must be greater 1");
				this.m_timeGuard = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether a <see cref="SwiftClient"/> is attached.
		/// </summary>
		public bool IsOpen => this.m_client != null && this.m_client.IsOpen;

		/// <summary>
		/// Sends the GetUserKey command to the key, receives a response logs it to the session.
		/// </summary>
		public int Start()
		{
			// Returns 0 when the reply decrypts with a matching CRC, the reply's guard time when
			// it does not, and -1 on any exception. RalreNexStick treats a positive result as a
			// busy key.
			try
			{
				// Start draws a fresh session id each time. ValidateKey and Stop reuse it, so
				// Start has to succeed first.
				this.m_iSessionId = NextNonce();
				// Each request gets a new nonce. OwnKey decrypts with nonce XOR session id, so a
				// reply to a different request fails the CRC check.
				uint publicKey = NextNonce();
				var request = new SwiftDeviceGetKeyRequest(this.TimeGuard, this.m_iSessionId, publicKey);
				var reply = (SwiftDeviceGetKeyReply)this.m_client.Request(request);
				byte[] decryptedBytes;
				bool bOwnKey = RalreNexKeyInfo.OwnKey(reply.Payload, publicKey, this.m_iSessionId, reply.Crc, out decryptedBytes);
				if (bOwnKey)
				{
					this.KeyInfo = new RalreNexKeyInfo(decryptedBytes);
					return 0;
				}
				else
				{
					return reply.TimeGuard;
				}
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
			return -1;
		}

		/// <summary>
		/// True only when the reply decrypts, equals the KeyInfo from Start in session id and
		/// hardware id, and carries this session id. Any exception gives false.
		/// </summary>
		public bool ValidateKey()
		{
			try
			{
				uint publicKey = NextNonce();
				var request = new SwiftDeviceGetKeyRequest(this.TimeGuard, this.m_iSessionId, publicKey);
				var reply = (SwiftDeviceGetKeyReply)this.m_client.Request(request);
				byte[] decryptedBytes;
				bool bOwnKey = RalreNexKeyInfo.OwnKey(reply.Payload, publicKey, this.m_iSessionId, reply.Crc, out decryptedBytes);
				if (bOwnKey)
				{
					RalreNexKeyInfo newInfo = new RalreNexKeyInfo(decryptedBytes);
					return this.KeyInfo == newInfo && this.m_iSessionId == newInfo.SessionId;
				}
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
			return false;
		}

		public void Stop()
		{
			try
			{
				// Guard time and public key are both 0, with the current session id. The reply is
				// ignored and a failure is only traced.
				var request = new SwiftDeviceGetKeyRequest(0, this.m_iSessionId, 0);
				this.m_client.Request(request);
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
		}

		/// <summary>
		///  Erases user data region. This is a fast operation * and * the user data region becomes blank (FF is read for each byte).
		/// </summary>
		public void EraseUserData()
		{
			var request = new SwiftDeviceEraseUserDataRequest();
			this.m_client.Request(request);
		}

		/// <summary>
		/// Reads user data region until a terminating sequence is found. Reading larger portions than the actual data is a slow way to read the actual data but slightly faster than 64-byte portions. The actual data address range is found depending on the SwiftDeviceEraseUserData() and SwiftDeviceWriteUserData() functions. The minimum data erased when WriteUserData is different from zero is 4096-byte.
		/// </summary>
		/// <param name="progress">User data region is 12288-byte long. Progress is reported after each read portion. This parameter is optional (null) and can be null.</param>
		/// <returns>Returns the user data.</returns>
		public byte[] ReadUserData(IProgress<SwiftProgressEventArgs> progress)
		{
			// A portion whose first eight bytes are all 0xFF is taken as erased flash, and the
			// data ends there.
			var blankBytes = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
			var udBytes = new byte[UserDataSize]; // maximum length it can get
			// Each request covers one message payload. A reply of any other length throws.
			var payloadSize = this.m_client.CalculateMessagePayloadSize();
			var end = UserDataSize;
			for (uint iOtf = 0; iOtf < end; iOtf += payloadSize)
			{
				var request = new SwiftDeviceReadUserDataRequest(iOtf, payloadSize);
				var reply = (SwiftDeviceReadUserDataReply)this.m_client.Request(request);
				if (reply.UserDataSector.Length != payloadSize)
					throw new SwiftDeviceErrorReplyException("Reply payload size does not match the requested size.", request, reply, this);
				// check if block is blank
				if (reply.UserDataSector.Take(blankBytes.Length).SequenceEqual(blankBytes))
				{
					// end becomes the offset of the blank portion, so only the portions before it
					// are returned.
					end = iOtf;
					break;
				}
				// if not blank, add data:
				uint destinationOffset = 0;
				System.Buffer.BlockCopy(reply.UserDataSector, (int)0, udBytes, (int)iOtf, (int)(reply.UserDataSector.Length - destinationOffset));
				// check for terminator string ("PK\5\6" + 18 bytes)
				var terminator = new byte[] { 0x50, 0x4B, 0x05, 0x06 };
				// Scanning starts four bytes before this portion, so a terminator split across two
				// portions is still found. Example: iOtf 64 gives a scan start of 60.
				destinationOffset = (uint)(iOtf > terminator.Length ? iOtf - terminator.Length : 0);
				for (var i = destinationOffset; i < destinationOffset + payloadSize - terminator.Length; i++)
				{
					if (udBytes.Skip((int)i).Take(terminator.Length).SequenceEqual(terminator))
					{
						// The comment length is little-endian at 20 bytes past the terminator
						// start. Example: a terminator at 100 with a length of 5 gives end = 100 +
						// 22 + 5 = 127.
						var commentLength = SwiftFormatter.ReadLeUInt16(udBytes, (int)(i + 20));
						end = i + 22 + commentLength; // start of comment + 2 bytes length of the comment + comment length
						break;
					}
				}
				if (progress != null)
				{
					// Progress is the number of bytes read so far, capped at end. The total is
					// end, which shrinks once a blank portion or terminator is found.
					var percent = (int)(iOtf + payloadSize);
					if (percent > end)
						percent = (int)end;
					progress.Report(new SwiftProgressEventArgs(end, percent) { OperationDescription = "ReadUserData" });
				}
			}
			// If neither a blank portion nor a terminator is found, all 12288 bytes are returned.
			Array.Resize(ref udBytes, (int)end);
			return udBytes;
		}

		/// <summary>
		/// Writes a byte array in the user data region. The array size must not exceed 12288 bytes.
		/// The flash memory is * slow * when writing.If, for some reason, the write operation was incomplete (e.g. the device was disconnected in the middle of the process or interruption of power supply etc.) then reading user data will return just garbage (contents untill terminating sequence is random). User data region is 12288-byte long.
		/// </summary>
		/// <param name="udBytes">The array that contains user data. May not be null. Length limitation - 12288 bytes.</param>
		/// <param name="progress">
		/// User data region is 12288-byte long. Progress is reported after each written portion. This parameter is optional (null) and can be null.
		/// </param>
		public void WriteUserData(byte[] udBytes, IProgress<SwiftProgressEventArgs> progress)
		{
			if (udBytes == null)
				throw new ArgumentNullException(nameof(udBytes));
			if (udBytes.Length > UserDataSize)
				throw new ArgumentOutOfRangeException(nameof(udBytes), udBytes.Length,
					$"Payload length > {UserDataSize}");

			// The whole region is erased first, so bytes past udBytes.Length read back as 0xFF
			// after the write.
			this.EraseUserData();

			var payloadSize = this.m_client.CalculateMessagePayloadSize();
			// payload consists of {address uint}{data}
			// SwiftDeviceWriteUserData consist of {opcode}{ZOL}{payloadlen}{payload}{crc}
			for (uint iTo = 0; iTo < udBytes.Length; iTo += payloadSize)
			{
				// Every request carries a full payloadSize buffer, and the last portion is
				// zero-padded. Example: 100 bytes with a payload of 64 gives requests at 0 and 64,
				// the second holding 36 data bytes and 28 zeros.
				var payload = new byte[payloadSize];
				var payloadLen = (int)(payloadSize > udBytes.Length - iTo
					? (udBytes.Length - iTo)
					: payloadSize);
				System.Buffer.BlockCopy(udBytes, (int)iTo, payload, 0, payloadLen);
				var request = new SwiftDeviceWriteUserDataRequest(payload, iTo);
				var reply = (SwiftDeviceWriteUserDataReply)this.m_client.Request(request);
				// The device echoes the address. A mismatch throws mid-write and leaves the region
				// only partly written.
				if (reply.SectorAddress != iTo)
					throw new SwiftDeviceErrorReplyException(
						"Reply Sector Address does not match the requested Address.", request,
						reply, this);
				if (progress != null)
					progress.Report(new SwiftProgressEventArgs(udBytes.Length, iTo + payloadLen) { OperationDescription = "WriteUserData" });
			}
		}

		/// <summary>
		/// Discards the resources allocated by this class.
		/// </summary>
		public void Dispose()
		{
			// Stop sends a request through the client, so it has to run before the client is
			// disposed.
			this.Stop();
			this.m_client?.Dispose();
		}

		/// <summary>
		/// Returns all devices of class <see cref="RalreNexKey"/> that are currently plugged
		/// to a USB port. May be empty, but not null.
		/// </summary>
		/// <remarks>Allocates system resources.</remarks>
		public static IEnumerable<UsbHidDeviceInfo> EnumerateDevices()
		{
			// The enumeration is lazy, so device discovery runs again each time the result is
			// enumerated.
			IEnumerable<UsbHidDeviceInfo> devices = DeviceDiscovery.GetAvailableDevices();
			foreach (var device in devices)
			{
				if (device.Vid == Vid && device.Pid == Pid && device.SerialNumber != null)
					yield return device;
			}
		}

		/// <summary>
		/// Returns the first device whose serial bytes match and whose device id is RalreNexKey, or
		/// null. Exceptions from a device are traced and the search goes on.
		/// </summary>
		public static RalreNexKey GetDevice(byte[] keySerial)
		{
			foreach (var usbDevice in EnumerateDevices())
			{
				if (usbDevice.SerialNumber.SequenceEqual(keySerial))
				{
					try
					{
						var client = new SwiftClient(new SpecifiedDevice(usbDevice.Vid, usbDevice.Pid, usbDevice.HardwareName));
						var info = client.GetDeviceInfo();
						if (info.DeviceUid == SwiftDeviceID.RalreNexKey)
							return new RalreNexKey(client, info);
					}
					catch (Exception ex)
					{
						Trace.TraceError(ex.ToString());
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a random value in the range 1 .. int.MaxValue - 1.
		/// </summary>
		private static uint NextNonce()
		{
			var bytes = new byte[4];
			using (var rng = RandomNumberGenerator.Create())
			{
				uint value;
				do
				{
					rng.GetBytes(bytes);
					// Masking with int.MaxValue clears the top bit, giving 0..int.MaxValue. The
					// loop rejects both ends, so the result lies in 1..int.MaxValue - 1.
					value = BitConverter.ToUInt32(bytes, 0) & int.MaxValue;
				} while (value == 0 || value == int.MaxValue);
				return value;
			}
		}

		private readonly SwiftClient m_client;
		private uint m_iSessionId;
		/// <summary>
		/// Default guard time in seconds. RalreNexStick overwrites it with its rounded session
		/// lifetime.
		/// </summary>
		private ushort m_timeGuard = 180;
	}
}
