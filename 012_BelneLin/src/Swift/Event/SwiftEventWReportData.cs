/*
 * Decodes a report event carrying a radio id and a block of raw bytes, and Render writes it back
 * as event byte, radio id, block length and the bytes. UnPuckEvent picks the class by block
 * length: a six-byte block is also read as two big-endian 24-bit coordinates, which
 * SwiftEventWLocationReportData turns into a GPS position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BelneLin.Swift.Data;

namespace BelneLin.Swift.Event
{
    public class SwiftEventWLocationReportData : SwiftEventWReportData
    {
        public SwiftEventWLocationReportData(uint param1, uint param2, byte[] pBuf, ref int iIndex) : base(param1, param2, pBuf, ref iIndex)
        {
            // Reads from the copied Data starting at its first byte; the base constructor has
            // already advanced the caller's iIndex past the block.
            int index = 0;
            int lat = (int)Formatter.ReadBeUInt24(Data, ref index);
            int lon = (int)Formatter.ReadBeUInt24(Data, ref index);
            // When both values are zero Gps stays null, and ToString then prints nothing in its
            // place.
            if (lat != 0 || lon != 0)
            {
                // Each 24-bit value is shifted up 8 bits and the low byte filled with 0x7F;
                // example: 0x123456 becomes 0x1234567F, and a value with its top bit set becomes a
                // negative int.
                Gps = new GPSData((lat << 8) | 0x7F, (lon << 8) | 0x7F);
            }
        }

        public GPSData Gps { get; }

        public override string ToString()
        {
            return $"Event: {Event} (RadioId: {RadioId} {Gps})";
        }
    }
    public class SwiftEventWReportData : SwiftEvent
    {
        public SwiftEventWReportData(uint param1, uint param2, byte[] pBuf, ref int iIndex) : base(SwiftEventTypes.TReportData)
        {
            RadioId = param1;
            // uint and int are compared as long, so an index past the end makes the right side
            // negative and also throws; passing this check keeps the copy inside pBuf and the int
            // cast in range.
            if (iIndex < 0 || param2 > pBuf.Length - iIndex)
                throw new ArgumentOutOfRangeException(nameof(param2));
            Data = new byte[param2];
            System.Array.Copy(pBuf, iIndex, Data, 0, (int)param2);
            // Moves the caller's index past the block so the next event is read from the right
            // place.
            iIndex += (int)param2;
        }

        public uint RadioId { get; private set; }
        public byte[] Data { get; private set; }

        public static void UnPuckEvent(List<SwiftEvent> list, uint param1, uint param2, byte[] pBuf, ref int iIndex)
        {
            // A length of exactly 6 selects the location subclass; any other length keeps the raw
            // bytes only.
            if (param2 == 6)
                list.Add(new SwiftEventWLocationReportData(param1, param2, pBuf, ref iIndex));
            else
                list.Add(new SwiftEventWReportData(param1, param2, pBuf, ref iIndex));
        }

        public override byte[] Render()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                stream.WriteByte((byte)base.Event);
                Formatter.PackU32var(stream, RadioId);
                // The length precedes the bytes so a reader can tell where the block ends.
                Formatter.PackU32var(stream, (uint)Data.Length);
                stream.Write(Data, 0, Data.Length);

                return stream.ToArray();
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(string.Format("Event: {0} RadioId: {1} Data: ", Event, RadioId));
            for (int i = 0; i < Data.Length; i++)
            {
                sb.AppendFormat("0x{0:X2} ", Data[i]);
            }
            return sb.ToString(); 
        }
    }

}
