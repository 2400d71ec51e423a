/*
 * Holds a SwiftOB block: the shared header followed by one Nrf section, read and written in that
 * order and valid only when both parts are.
 */
using BelneLin.SwiftV2.Agent.Properties;
using System.IO;

namespace BelneLin.SwiftV2.Agent
{
    public class CSwiftTransfer : BaseDevice
    {
        /// <summary>
        /// OnReadData uses this type for the SwiftOB model.
        /// </summary>
        public const int c_iConfigLen = 64;

        public CNrfConfig NrfConfig { get; set; }


        public override bool IsCorrect
        {
            get { return base.IsCorrect & NrfConfig.IsCorrect; }
        }

        public CSwiftTransfer(byte[] pData, ref int iOffset)
            : base(pData, ref iOffset)
        {
            //Nrf Setting
            NrfConfig = new CNrfConfig(pData, ref iOffset);
        }

        public override void RenderParameters(Stream stream)
        {
            base.RenderParameters(stream);
            NrfConfig.RenderParameters(stream);
        }
    }
}
