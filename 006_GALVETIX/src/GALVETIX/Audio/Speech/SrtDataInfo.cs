using System;
using System.Text;

namespace GALVETIX.Audio.Speech
{
    /// <summary>
    /// Represents a transcripted text.
    /// </summary>
	public class SrtDataInfo
	{
		/// <summary>
		/// Initialize a new instance of this object.
		/// </summary>
		/// <param name="oldText">The previous text.</param>
		/// <param name="newText">The new text.</param>
		public SrtDataInfo(string oldText, string newText)
		{
			OldText = oldText ?? string.Empty;
			NewText = newText ?? string.Empty;
		}

		/// <summary>
		/// Initialize a new instance of this object from its binary form.
		/// </summary>
		/// <param name="data">The binary data.</param>
		public SrtDataInfo(byte[] data)
		{
			int offset = 0;
			OldText = Encoding.UTF8.GetString(readArr(data, ref offset));
			NewText = Encoding.UTF8.GetString(readArr(data, ref offset));
		}

		/// <summary>
		/// Gets the previous text.
		/// </summary>
		public string OldText { get; }
		/// <summary>
		/// Gets the new text.
		/// </summary>
		public string NewText { get; }

		/// <summary>
		/// Returns the binary form of this object.
		/// </summary>
		public byte[] ToArray()
		{
			var oldData = Encoding.UTF8.GetBytes(OldText);
			var newData = Encoding.UTF8.GetBytes(NewText);

			// Each text takes 2 bytes for its length plus its bytes, so a UTF-8 text of 65536
			// bytes or more does not fit the length field.
			var res = new byte[oldData.Length + 2 + newData.Length + 2];
			int offset = 0;
			writeArr(res, ref offset, oldData);
			writeArr(res, ref offset, newData);
			return res;
		}

		//--------------
		private void writeArr(byte[] buffer, ref int offset, byte[] data)
		{
			// The length is written high byte first; for example, 300 is written as 0x01 0x2C.
			buffer[offset] = (byte)((data.Length >> 8) & 0xFF);
			buffer[offset + 1] = (byte)(data.Length & 0xFF);
			Buffer.BlockCopy(data, 0, buffer, offset + 2, data.Length);
			offset += data.Length + 2;
		}
		private byte[] readArr(byte[] buffer, ref int offset)
		{
			var res = new byte[(buffer[offset] << 8) | buffer[offset + 1]];
			Buffer.BlockCopy(buffer, offset + 2, res, 0, res.Length);
			offset += res.Length + 2;
			return res;
		}
	}
}
