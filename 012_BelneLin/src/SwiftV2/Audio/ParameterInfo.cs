/*
 * Base for session and channel parameters, holding a byte id and an untyped value. Each parameter
 * is encoded as an id byte, a type tag byte, a length byte, then up to 255 value bytes.
 * WriteParameter picks the tag from the runtime type of Value, and ReadParameter turns the tag and
 * length back into a typed value. Signed integers share one tag and unsigned integers another, so
 * the length is what tells long, int, short and sbyte apart on the way back. Multi-byte numbers
 * are written and read with BitConverter, so both directions agree on byte order.
 */
using System;
using System.IO;
using System.Text;
using GALVETIX.Time;

namespace BelneLin.SwiftV2.Audio
{
    public abstract class ParameterInfo
    {
        /// <summary>
        /// Tags are written as single bytes holding these members' positions, so the member order
        /// is part of the stored format.
        /// </summary>
        internal enum ValueTypes { None, String, Guid, DateTime, TimeSpan, Int, UInt, Float, Double, Boolean }

        protected ParameterInfo(byte id)
        {
            Id = id;
        }

        public byte Id { get; internal set; }
        public object Value { get; set; }

        #region Internal Methods

        internal void WriteParameter(Stream stream)
        {
            var type = ValueTypes.None;
            byte[] value;

            if (Value == null)
            {
                type = ValueTypes.None;
                value = new byte[0];
            }
            else if (Value is string)
            {
                type = ValueTypes.String;
                value = Encoding.UTF8.GetBytes((string)Value);
            }
            else if (Value is Guid)
            {
                type = ValueTypes.Guid;
                value = ((Guid)Value).ToByteArray();
            }
            else if (Value is DateTimeEx)
            {
                // Same 8-byte layout as the session start time: year low byte, year high byte,
                // month, day, hour, minute, second, hundredths. MinValue stays all zeros.
                type = ValueTypes.DateTime;
                value = new byte[8];
                if ((DateTimeEx)Value != DateTimeEx.MinValue)
                {
                    value[0] = (byte)(((DateTimeEx)Value).UtcDateTime.Year & 0xFF);
                    value[1] = (byte)((((DateTimeEx)Value).UtcDateTime.Year >> 8) & 0xFF);
                    value[2] = (byte)(((DateTimeEx)Value).UtcDateTime.Month);
                    value[3] = (byte)(((DateTimeEx)Value).UtcDateTime.Day);
                    value[4] = (byte)(((DateTimeEx)Value).UtcDateTime.Hour);
                    value[5] = (byte)(((DateTimeEx)Value).UtcDateTime.Minute);
                    value[6] = (byte)(((DateTimeEx)Value).UtcDateTime.Second);
                    value[7] = (byte)(((DateTimeEx)Value).UtcDateTime.Millisecond / 10);
                }
            }
            else if (Value is TimeSpan)
            {
                type = ValueTypes.TimeSpan;
                // Stored as a 32-bit count of 10 ms units, so 1.5 s becomes 150 and anything below
                // 10 ms is dropped.
                value = BitConverter.GetBytes((int)(((TimeSpan)Value).TotalMilliseconds / 10));
            }
            else if (Value is long)
            {
                type = ValueTypes.Int;
                value = BitConverter.GetBytes((long)Value);
            }
            else if (Value is int)
            {
                type = ValueTypes.Int;
                value = BitConverter.GetBytes((int)Value);
            }
            else if (Value is short)
            {
                type = ValueTypes.Int;
                value = BitConverter.GetBytes((short)Value);
            }
            else if (Value is sbyte)
            {
                type = ValueTypes.Int;
                value = new[] { (byte)(sbyte)Value };
            }
            else if (Value is ulong)
            {
                type = ValueTypes.UInt;
                value = BitConverter.GetBytes((ulong)Value);
            }
            else if (Value is uint)
            {
                type = ValueTypes.UInt;
                value = BitConverter.GetBytes((uint)Value);
            }
            else if (Value is ushort)
            {
                type = ValueTypes.UInt;
                value = BitConverter.GetBytes((ushort)Value);
            }
            else if (Value is byte)
            {
                type = ValueTypes.UInt;
                value = new[] { (byte)Value };
            }
            else if (Value is float)
            {
                type = ValueTypes.Float;
                value = BitConverter.GetBytes((float)Value);
            }
            else if (Value is double)
            {
                type = ValueTypes.Double;
                value = BitConverter.GetBytes((double)Value);
            }
            else if (Value is bool)
            {
                type = ValueTypes.Boolean;
                value = BitConverter.GetBytes((bool)Value);
            }
            else
            {
                // Any other type falls back to its ToString text under the String tag, so it reads
                // back as a string rather than its original type.
                type = ValueTypes.String;
                value = Encoding.UTF8.GetBytes(Value.ToString());
            }

            stream.WriteByte(Id);
            stream.WriteByte((byte)type);
            // The length byte caps the value at 255 bytes. A longer UTF-8 string is cut at byte
            // 255, which can split a multi-byte character.
            stream.WriteByte((byte)Math.Min(value.Length, 255));
            stream.Write(value, 0, Math.Min(value.Length, 255));
        }


        /// <summary>
        /// Id and Value are assigned only at the end, so a throw while decoding leaves the
        /// parameter unchanged. Only the length byte is checked for end of stream.
        /// </summary>
        internal void ReadParameter(Stream stream)
        {
            var id = (byte)stream.ReadByte();
            var type = (ValueTypes)stream.ReadByte();

            var length = stream.ReadByte();
            if (length < 0)
                throw new EndOfStreamException();
            var buffer = new byte[length];
            stream.Read(buffer, 0, length);

            object value;

            switch (type)
            {
                case ValueTypes.None:
                    value = null;
                    break;

                case ValueTypes.String:
                    value = Encoding.UTF8.GetString(buffer);
                    break;

                case ValueTypes.Guid:
                    // Guid requires exactly 16 bytes, so any other length throws here.
                    value = new Guid(buffer);
                    break;

                case ValueTypes.DateTime:
                    var year = BitConverter.ToInt16(buffer, 0);
                    // A zero year maps to MinValue; any other year is read as UTC, matching how
                    // WriteParameter stores it.
                    if (year == 0)
                        value = DateTimeEx.MinValue;
                    else
                    {
                        value = new DateTimeEx(year, buffer[2], buffer[3], buffer[4], buffer[5], buffer[6], buffer[7] * 10, DateTimeExKind.Utc);
                    }
                    break;

                case ValueTypes.TimeSpan:
                    value = TimeSpan.FromMilliseconds(BitConverter.ToInt32(buffer, 0) * 10);
                    break;

                case ValueTypes.Int:

                    // The length sets the width: 8, 4, 2 and 1 bytes give long, int, short and
                    // sbyte. Any other length yields an int 0 instead of failing.
                    switch (length)
                    {
                        case 8:
                            value = BitConverter.ToInt64(buffer, 0);
                            break;

                        case 4:
                            value = BitConverter.ToInt32(buffer, 0);
                            break;

                        case 2:
                            value = BitConverter.ToInt16(buffer, 0);
                            break;

                        case 1:
                            value = (sbyte)buffer[0];
                            break;

                        default:
                            value = 0;
                            break;
                    }
                    break;

                case ValueTypes.UInt:

                    // Same width rule for unsigned values, with uint 0 for unexpected lengths.
                    switch (length)
                    {
                        case 8:
                            value = BitConverter.ToUInt64(buffer, 0);
                            break;

                        case 4:
                            value = BitConverter.ToUInt32(buffer, 0);
                            break;

                        case 2:
                            value = BitConverter.ToUInt16(buffer, 0);
                            break;

                        case 1:
                            value = buffer[0];
                            break;

                        default:
                            value = 0u;
                            break;
                    }
                    break;

                case ValueTypes.Float:
                    value = BitConverter.ToSingle(buffer, 0);
                    break;

                case ValueTypes.Double:
                    value = BitConverter.ToDouble(buffer, 0);
                    break;

                case ValueTypes.Boolean:
                    value = BitConverter.ToBoolean(buffer, 0);
                    break;

                default:
                    // An unknown tag keeps the raw bytes as the value.
                    value = buffer;
                    break;
            }

            Id = id;
            Value = value;
        }

        #endregion
    }
}
