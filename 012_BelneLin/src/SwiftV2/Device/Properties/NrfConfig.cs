/*
 * Holds the radio's 28-byte register block and exposes its channel and RF settings byte as
 * properties. Both constructors and SetDefault take Channel from byte 7 and split byte 9 into data
 * rate, power and gain using masks. RenderParameters reverses this: it writes the properties back
 * into the block, then emits a 4-byte checksum followed by the 28 bytes. That is the same 32-byte
 * layout the parsing constructor reads.
 */
using System;
using System.IO;
using System.Text;

using BelneLin.Common;
using BelneLin.Swift;

namespace BelneLin.SwiftV2.Device.Properties
{
    public class NrfConfig
    {
        #region Fields

        private byte[] m_pBuf;

        #endregion

        #region Types

        /// <summary>
        /// The three enums use separate bits of one byte (rate 0x08, power 0x06, gain 0x01), so
        /// they can be ORed together without overlapping.
        /// </summary>
        public enum NrfTxPower : byte
        {
            _18dBm = 0b_0000_0000,
            _12dBm = 0b_0000_0010,
            _6dBm = 0b_0000_0100,
            _0dBm = 0b_0000_0110,
        }
        // ---------------------------------------------

        public enum NrfAirDataRate : byte
        {
            _1MBPS = 0b_0000_0000,
            _2MBPS = 0b_0000_1000,
        }
        // ---------------------------------------------

        public enum NrfALnaGain : byte
        {
            LCURR = 0b_0000_0000,
            HCURR = 0b_0000_0001,
        }
        // ---------------------------------------------
        #endregion

        #region Constructors

        public NrfConfig()
        {
            // Byte 7 is the channel and byte 9 the settings byte. The default 0x0E splits into
            // 2MBPS (0x08), 0dBm (0x06) and LCURR (0x00), and the default channel is 0x5F, which
            // is 95.
            m_pBuf = new byte[] { 0x20, 0x08,
                             0x23, 0x01, //  35 - 1
                             0x24, 0x13, //  36 - 19
                             0x25, 0x5F, //  37 - 95
                             0x26, 0x0E, //  38 - 14
                    0x21, 0x01, 0x22, 0x01,// prim tx retr ena, sec tx retr ena
                    0x50, 0x73, 0x3C, 0x01,// prim tx retr delay, prim tx retr cnt, sec tx retr delay, sec tx retr cnt
                    0x50, 0x73, 0x50, 0x73,// prim ack payload, sech ack payload
                    0x3D, 0x06, 0x50, 0x73,// payload length, features, prim tx retr tmout, sec tx retr tmout 
                    0x20, 0x0A // CONFIG : PWR_UP 1, PRIM_RX 0
                  };

            Channel = m_pBuf[7];
            AirDataRate = (NrfConfig.NrfAirDataRate)(m_pBuf[9] & 0x08);
            TxPower = (NrfConfig.NrfTxPower)(m_pBuf[9] & 0x06);
            ALnaGain = (NrfConfig.NrfALnaGain)(m_pBuf[9] & 0x01);
        }

        public NrfConfig(byte[] data, ref int offset)
        {
            m_pBuf = new byte[28];

            // The first 4 bytes of the 32-byte record hold the checksum that RenderParameters
            // writes, and they are skipped here.
            Array.Copy(data, offset + 4, m_pBuf, 0, 28);

            offset += 32;

            Channel = m_pBuf[7];
            AirDataRate = (NrfConfig.NrfAirDataRate)(m_pBuf[9] & 0x08);
            TxPower = (NrfConfig.NrfTxPower)(m_pBuf[9] & 0x06);
            ALnaGain = (NrfConfig.NrfALnaGain)(m_pBuf[9] & 0x01);
        }

        #endregion

        // ---------------------------------------------
        public NrfTxPower TxPower { get; set; }
        // ---------------------------------------------
        public NrfALnaGain ALnaGain { get; set; }
        // ---------------------------------------------
        public NrfAirDataRate AirDataRate { get; set; }
        // ---------------------------------------------
        public byte Channel { get; set; }

        /// <summary>
        /// Back to the default register block and the settings it holds.
        /// </summary>
        public void SetDefault(Enum mask = null)
        {
            // A fresh instance supplies a new default block, so later edits never reach another
            // instance's buffer.
            m_pBuf = new NrfConfig().m_pBuf;
            Channel = m_pBuf[7];
            AirDataRate = (NrfAirDataRate)(m_pBuf[9] & 0x08);
            TxPower = (NrfTxPower)(m_pBuf[9] & 0x06);
            ALnaGain = (NrfALnaGain)(m_pBuf[9] & 0x01);
        }

        public void RenderParameters(Stream stream)
        {
            // The properties go back into the block before the checksum is taken, so the checksum
            // covers the current settings.
            m_pBuf[7] = Channel;
            m_pBuf[9] = (byte)((byte)AirDataRate | (byte)TxPower | (byte)ALnaGain);

            // The checksum is written as a 4-byte word, which fills the record's leading 4 bytes.
            ConverterBinaryLE.WriteInt32(stream, (int)Formatter.calc_crc16(m_pBuf));
            stream.Write(m_pBuf, 0, 28);
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();

            str.AppendLine("NrfConfig:");
            str.AppendLine("  AirDataRate: " + AirDataRate.ToString());
            str.AppendLine("  Channel: " + Channel.ToString());
            str.AppendLine("  TxPower: " + TxPower.ToString());
            str.AppendLine("  ALnaGain: " + ALnaGain.ToString());

            return str.ToString();
        }
    }
}
