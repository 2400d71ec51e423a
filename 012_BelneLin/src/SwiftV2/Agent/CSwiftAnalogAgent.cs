/*
 * Holds a SwiftAnalogAgent configuration block. After the shared model and program date/time
 * header it reads the network, RS-232, channel and audio sections in that order and writes them
 * back in the same order. It reports correct only when the header and all four sections do.
 */
using BelneLin.SwiftV2.Agent.Properties;
using System.IO;

namespace BelneLin.SwiftV2.Agent
{
    public class CSwiftAnalogAgent : BaseDevice
    {
        /// <summary>
        /// OnReadData builds this type only for a SwiftAnalogAgent block of exactly 660 bytes.
        /// </summary>
        public const int c_iConfigLen = 660;

        public CNetConfig NetConfig { get; set; }
        public CRS232Setting RS232Setting { get; set; }
        public CChannelsConfig ChannelsConfig { get; set; }
        public CAudioSetting AudioSetting { get; set; }
        
        public override bool IsCorrect
        {
            get { return base.IsCorrect & NetConfig.IsCorrect & RS232Setting.IsCorrect & ChannelsConfig.IsCorrect & AudioSetting.IsCorrect; }
        }

        public CSwiftAnalogAgent(byte[] pData, ref int iOffset)
            : base(pData, ref iOffset)
        {
            //Net Setting
            NetConfig = new CNetConfig(pData, ref iOffset);
            //RS232 Setting
            RS232Setting = new CRS232Setting(pData, ref iOffset);
            //Channels Config
            ChannelsConfig = new CChannelsConfig(pData, ref iOffset);
            //Audio Setting
            AudioSetting = new CAudioSetting(pData, ref iOffset);
        }

        /// <summary>
        /// Must keep the constructor's read order so that a rendered block parses back into the
        /// same fields.
        /// </summary>
        public override void RenderParameters(Stream stream)
        {
            base.RenderParameters(stream);
            NetConfig.RenderParameters(stream);
            RS232Setting.RenderParameters(stream);
            ChannelsConfig.RenderParameters(stream);
            AudioSetting.RenderParameters(stream);
        }
    }
}
