/*
 * Reads and writes eight SMS entries of 32 bytes each: a pin, an on-event pin, and a 28-byte UTF-8
 * text. The on flag is not stored as such; it is true when the second field equals the pin, and
 * rendering writes either the pin or 0 to match. GsmSmsConfig holds the eight entries, which
 * SetDefault resets, and renders them in order for 256 bytes in all.
 */
using BelneLin.Common;
using BelneLin.Swift;
using BelneLin.Swift.Data;
using System;
using System.IO;
using System.Text;

namespace BelneLin.SwiftV2.Device.Properties
{
    public class GsmSms
    {
        public SwiftInputPins Pin;
        public bool On;
        public string Sms;

        public GsmSms()
        {
        }

        public GsmSms(byte[] data, ref int offset)
        {
            Pin = (SwiftInputPins)Formatter.ReadLeUInt16(data, ref offset);
            var onEvent = (SwiftInputPins)Formatter.ReadLeUInt16(data, ref offset);

            // On is true only when both 16-bit fields match: 5 and 5 gives true, while 5 and 0
            // gives false.
            On = (Pin == onEvent);

            // If fewer than 28 bytes remain, the text stays null, but the offset still moves past
            // the full entry.
            if (data.Length >= offset + 28)
            {
                Sms = Encoding.UTF8.GetString(data, offset, 28).Trim('\0');
            }

            offset += 28;
        }

        public void RenderParameters(Stream stream)
        {
            ConverterBinaryLE.WriteUInt16(stream, (ushort)Pin);
            ConverterBinaryLE.WriteUInt16(stream, (ushort)(On ? Pin : 0));

            byte[] bytes = Encoding.UTF8.GetBytes(Sms);
            stream.Write(bytes, 0, bytes.Length);

            // Pads with zeros up to 28 bytes, which the reader then trims off.
            for (int i = bytes.Length; i < 28; ++i)
                stream.WriteByte(0);
        }

        public override string ToString()
        {
            return $"Pin {Pin} OnEvent {On} Sms: {Sms}";
        }
    }

    public class GsmSmsConfig : ISetDefault
    {
        private const uint c_SmsCntr = 8;

        public GsmSms[] GsmSms = new GsmSms[c_SmsCntr];

        public GsmSmsConfig()
        {
            SetDefault();
        }

        /// <summary>
        /// Reads up to eight entries and stops at the end of the data; unread slots keep their defaults.
        /// </summary>
        public GsmSmsConfig(byte[] data, ref int offset)
        {
            SetDefault();
            for (int i = 0; i < c_SmsCntr; ++i)
            {
                if (offset >= data.Length)
                    break;
                GsmSms[i] = new GsmSms(data, ref offset);
            }
        }

        public void RenderParameters(Stream stream)
        {
            for (int i = 0; i < c_SmsCntr; ++i)
                GsmSms[i].RenderParameters(stream);
        }

        public override string ToString()
        {
            var str = new StringBuilder();

            for (int i = 0; i < c_SmsCntr; ++i)
                str.AppendLine(GsmSms[i].ToString());

            return str.ToString();
        }

        public void SetDefault(Enum mask = null)
        {
            for (int i = 0; i < c_SmsCntr; ++i)
            {
                // Existing entries are reused and reset in place; only empty slots get new
                // objects.
                if (GsmSms[i] == null)
                    GsmSms[i] = new GsmSms();
                var node = GsmSms[i];
                node.Pin = 0;

                node.On = false;

                node.Sms = string.Empty;
            }
        }
    }
}
