/*
 * Holds GSM/GPRS connection settings and converts them to and from a fixed 296-byte block: a
 * big-endian 32-bit ID, then three 64-byte and five 20-byte zero-padded UTF-8 strings. The
 * byte-array constructor and RenderParameters walk the same fields in the same order with the same
 * widths, so a change to one must be mirrored in the other. The indexer gives per-property
 * validation messages to data-bound editors through IDataErrorInfo.
 */
using System;
using System.Text;
using BelneLin.Common;
using System.IO;
using BelneLin.SwiftV2.Device.Properties;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace BelneLin.SwiftV2.Device.Properties
{
	/// <summary>
	/// Конфигруация параметров GSM
	/// </summary>
	public class GsmConfig : IDataErrorInfo
	{
		/// <summary>
		/// All string properties stay null here and the four voice slots are null elements, so
		/// assign them before validating or rendering, since both read their contents.
		/// </summary>
		public GsmConfig()
		{
		}

		/// <summary>
		/// Чтение параметров из байт-массива
		/// </summary>
		/// <param name="data"></param>
		/// <param name="offset"></param>
		public GsmConfig(byte[] data, ref int offset)
		{
			// Field order and widths here fix the wire layout: 4 + 64 + 64 + 64 + 20 + 4 × 20 =
			// 296 bytes consumed from offset.
			GsmID = Swift.Formatter.ReadBeUInt32(data, ref offset);
			GprsAPN = GsmString(data, 64, ref offset);
			GsmLogin = GsmString(data, 64, ref offset);
			GsmPassword = GsmString(data, 64, ref offset);
			SmsPhoneNumber = GsmString(data, 20, ref offset);

			// Fills the existing four-slot array in place rather than allocating a new one.
			for (int i = 0; i < iVoicePhoneNumberImpl; i++)
				m_strVoicePhoneNumbers[i] = GsmString(data, 20, ref offset);
		}

		/// <summary>
		/// APN точки доступа
		/// </summary>
		public string GprsAPN { get; set; }

		/// <summary>
		/// Логин
		/// </summary>
		public string GsmLogin { get; set; }

		/// <summary>
		/// Пароль
		/// </summary>
		public string GsmPassword { get; set; }

		/// <summary>
		/// ID FW для 3G
		/// </summary>
		public uint GsmID { get; set; }

		/// <summary>
		/// Every loop over the voice numbers uses this count, so an array assigned through
		/// VoicePhoneNumbers needs at least four elements.
		/// </summary>
		public const int iVoicePhoneNumberImpl = 4;
		private string[] m_strVoicePhoneNumbers = new string[iVoicePhoneNumberImpl];

		/// <summary>
		/// Телефоны поддержки
		/// </summary>
		public string[] VoicePhoneNumbers { get { return m_strVoicePhoneNumbers; } set { m_strVoicePhoneNumbers = value; } }

		/// <summary>
		/// Телефон SMS-поддержки
		/// </summary>
		public string SmsPhoneNumber { get; set; }

		/// <summary>
		/// Извлечение строки из массива данных
		/// </summary>
		private static string GsmString(byte[] aData, int iStrLen, ref int iOffset)
		{
			// Decodes the whole fixed-width slot, padding included, so the zero bytes become NUL
			// characters that the next step removes.
			string strRes = Encoding.UTF8.GetString(aData, iOffset, iStrLen);
			// Trim strips NULs from both ends; a slot of 64 zero bytes becomes an empty string.
			strRes = strRes.Trim(new char[] { (char)0 });
			// The offset always advances by the full slot width, whatever the text length, so
			// following fields stay aligned.
			iOffset += iStrLen;
			return strRes;
		}

		private static void RenderGsmString(Stream stream, string str, int iStrLen)
		{
			byte[] iaStrBytes = Encoding.UTF8.GetBytes(str);
			stream.Write(iaStrBytes, 0, iaStrBytes.Length);
			// Pads with zeros up to the slot width, e.g. "+71234567890" is 12 bytes and gets 8
			// zero bytes for a 20-byte slot.
			for (int j = iaStrBytes.Length; j < iStrLen; j++)
				stream.WriteByte(0);
		}

		public void RenderParameters(Stream stream)
		{
			// The unsigned ID is cast to Int32; in the default unchecked context the bit pattern
			// is kept, so the big-endian read in the constructor restores it.
			ConverterBinaryBE.WriteInt32(stream, (Int32)GsmID);

			RenderGsmString(stream, GprsAPN, 64);

			RenderGsmString(stream, GsmLogin, 64);

			RenderGsmString(stream, GsmPassword, 64);

			RenderGsmString(stream, SmsPhoneNumber, 20);
			for (int i = 0; i < iVoicePhoneNumberImpl; i++)
				RenderGsmString(stream, m_strVoicePhoneNumbers[i], 20);
		}

		public override string ToString()
		{
			StringBuilder strRes = new StringBuilder();
			strRes.AppendLine("  GsmID: " + GsmID.ToString());
			strRes.AppendLine("  GprsAPN: " + GprsAPN);
			strRes.AppendLine("  GsmLogin: " + GsmLogin);
			strRes.AppendLine("  GsmPassword: " + GsmPassword);
			strRes.AppendLine("  SmsPhoneNumber: " + SmsPhoneNumber);
			for (int i = 0; i < iVoicePhoneNumberImpl; i++)
				strRes.AppendLine(string.Format("  VoicePhoneNumbers[{0}]: {1}", i, m_strVoicePhoneNumbers[i]));
			return strRes.ToString();
		}

		#region IDataErrorInfo

		public string Error
		{
			// No object-level error; all checks are per property in the indexer.
			get { return null; }
		}

		/// <summary>
		/// Returns an error message for the named property, or null when it is valid or the name is
		/// not handled here, such as GsmID or VoicePhoneNumbers.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				string msg = null;
				switch (columnName)
				{
					case "GprsAPN":
						// Lengths are counted in characters, not the UTF-8 bytes that the slot
						// actually holds.
						if (GprsAPN.Length > 64)
							return "Length can not exceed 64 characters";
						break;
					case "GsmLogin":
						if (GsmLogin.Length > 64)
							return "Length can not exceed 64 characters";
						break;
					case "GsmPassword":
						if (GsmPassword.Length > 64)
							return "Length can not exceed 64 characters";
						break;
					case "SmsPhoneNumber":
						if (SmsPhoneNumber.Length > 20)
						{
							return "Length can not exceed 20 characters";
						}
						// The pattern is unanchored, so it only requires "+7" followed by a digit
						// somewhere; the loop below then demands digits after the first character.
						// Example: "+71-23" matches the pattern at "+71" but fails at '-'.
						if (!Regex.IsMatch(SmsPhoneNumber, @"[+][7]\d+"))
						{
							return "Wrong format, example +71234567890";
						}
						if (SmsPhoneNumber.Length > 1)
						{
							for (int i = 1; i < SmsPhoneNumber.Length; i++)
							{
								if (!Char.IsDigit(SmsPhoneNumber[i]))
									return "Wrong format, example +71234567890";
							}
						}
						break;
				}

				return msg;
			}
		}

		#endregion IDataErrorInfo

		internal static void SetDefault(Enum mask)
		{
		}
	}
}
