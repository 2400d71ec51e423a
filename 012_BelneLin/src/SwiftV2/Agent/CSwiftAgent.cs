/*
 * Holds a SwiftAgent configuration block. After the shared model and program date/time header it
 * reads the network, Nrf and RS-232 sections in that order and writes them back in the same order.
 * The block counts as correct only when the header and all three sections report correct.
 */
using BelneLin.SwiftV2.Agent.Properties;
using System.IO;

namespace BelneLin.SwiftV2.Agent
{
    public class CSwiftAgent : BaseDevice
    {
        /// <summary>
        /// BaseDevice.OnReadData builds this type only for a SwiftAgent block of exactly this
        /// length.
        /// </summary>
        public const int c_iConfigLen = 188;

        public CNetConfig NetConfig { get; set; }
        public CNrfConfig NrfConfig { get; set; }
        public CRS232Setting RS232Setting { get; set; }

        public override bool IsCorrect
        {
            get  { return base.IsCorrect & NetConfig.IsCorrect & NrfConfig.IsCorrect & RS232Setting.IsCorrect; }
        }

        public CSwiftAgent(byte[] pData, ref int iOffset)
            : base(pData, ref iOffset)
        {
            //Net Setting
            NetConfig = new CNetConfig(pData, ref iOffset);
            //Nrf Setting
            NrfConfig = new CNrfConfig(pData, ref iOffset);
            //RS232 Setting
            RS232Setting = new CRS232Setting(pData, ref iOffset);
        }

        public override void RenderParameters(Stream stream)
        {
            base.RenderParameters(stream);
            NetConfig.RenderParameters(stream);
            NrfConfig.RenderParameters(stream);
            RS232Setting.RenderParameters(stream);
        }
    }
}
