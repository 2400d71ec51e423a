/*
 * Keeps a fixed set of eight SMS entries that can be parsed from a byte buffer, written to a
 * stream, printed and reset. Both constructors call SetDefault first, which creates any missing
 * entry and resets its pin, on flag and text. The parsing constructor then replaces slots in index
 * order, with each entry advancing the shared offset. RenderParameters and ToString walk all eight
 * slots in the same index order.
 */
using System;
using System.IO;
using BelneLin.Common;
using BelneLin.Swift.Data;
using BelneLin.SwiftV2.Device.Properties;

namespace BelneLin.SwiftV1.Device.Properties
{
    public class GsmSmsConfig : ISetDefault
    {
        #region Constants

        /// <summary>
        /// Fixed slot count used for the array size and by every loop that parses, renders, prints
        /// or resets slots.
        /// </summary>
        private const uint c_SmsCntr = 8;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Both constructors fill every slot with defaults first, so rendering or printing never
        /// meets a null entry.
        /// </summary>
        public GsmSms[] GsmSms = new GsmSms[c_SmsCntr];

        #endregion Fields

        #region Initialization

        public GsmSmsConfig()
        {
            SetDefault();
        }

        public GsmSmsConfig(byte[] data, ref int offset)
        {
            SetDefault();
            for (var i = 0; i < c_SmsCntr; i++)
            {
                // Stops early when the data runs out, leaving the remaining slots at their
                // defaults; offset is advanced by each GsmSms read.
                if (offset >= data.Length)
                    break;
                // Each parsed entry replaces the default instance, and the offset left after the
                // last slot tells the caller where the following data begins.
                GsmSms[i] = new GsmSms(data, ref offset);
            }
        }

        #endregion Initialization

        #region Methods

        #region Serialization

        public void RenderParameters(Stream stream)
        {
            for (var i = 0; i < c_SmsCntr; i++)
            {
                // Slots are written in index order, which is the same order the parsing
                // constructor reads them in.
                GsmSms[i].RenderParameters(stream);
            }
        }

        #endregion Serialization

        #endregion Methods

        #region Overrides

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();

            for (var i = 0; i < c_SmsCntr; i++)
            {
                sb.AppendLine(GsmSms[i].ToString());
            }

            return sb.ToString();
        }

        #endregion Overrides

        public void SetDefault(Enum mask = null)
        {
            for (var i = 0; i < c_SmsCntr; i++)
            {
                // An existing entry is reused and only has its fields reset, so calling SetDefault
                // again on a filled config allocates nothing new.
                if (GsmSms[i] == null)
                    GsmSms[i] = new GsmSms();
                var cfg = GsmSms[i];
                cfg.Pin = SwiftInputPins.Unknown;
                cfg.On = false;
                cfg.Sms = string.Empty;
            }
        }
    }
}
