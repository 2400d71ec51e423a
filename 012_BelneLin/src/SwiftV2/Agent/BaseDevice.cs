/*
 * Parses a device configuration byte block into a model-specific object and writes it back out.
 * OnReadData peeks at the model header, then rebuilds the whole block through the matching
 * subclass. Each subclass constructor chains to this one, so the header parts are read first and a
 * shared offset moves on through the rest. RenderParameters writes in that same order. IsCorrect
 * combines the validity flags of every part, and OnReadData returns null for any block that fails
 * them.
 */
using System.IO;
using BelneLin.SwiftV2.Messages.GetSet;
using System.Net.Sockets;
using BelneLin.Network;
using BelneLin.SwiftV2.Device;
using BelneLin.Common;
using BelneLin.Swift;
using BelneLin.SwiftV2.Agent.Properties;

namespace BelneLin.SwiftV2.Agent
{
    public abstract class BaseDevice
    {
        /// <summary>
        /// OnReadData only tries input strictly longer than this many bytes.
        /// </summary>
        public const int c_iConfigLen = 32;

        public CModelInfo ModelInfo { get; set; }
        public CProgDateTimeInfo ProgDateTimeInfo { get; set; }

        public virtual bool IsCorrect 
        {
            get { return ModelInfo.IsCorrect & ProgDateTimeInfo.IsCorrect; }
        }

        /// <summary>
        /// Reads the header parts in order and leaves iOffset just past them, where the subclass
        /// constructor carries on.
        /// </summary>
        protected BaseDevice(byte[] pData, ref int iOffset)
        {
            //Model Info
            ModelInfo = new CModelInfo(pData, ref iOffset);
            //Prog Date Time Info
            ProgDateTimeInfo = new CProgDateTimeInfo(pData, ref iOffset);
        }
        public virtual void RenderParameters(Stream stream)
        {
            ModelInfo.RenderParameters(stream);
            ProgDateTimeInfo.RenderParameters(stream);
        }

        static public BaseDevice OnReadData(byte[] pData)
        {
            BaseDevice Device = null;
            if(pData.Length > c_iConfigLen)
            {
                int iOffset = 0;
                var ModelInfo = new CModelInfo(pData, ref iOffset);

                // Reset so the subclass constructor re-reads from byte 0, header included, through
                // this base constructor.
                iOffset = 0;
                // Each model also needs its exact block length; for example, a SwiftOB block must
                // be exactly 64 bytes. Any other length or an unlisted model leaves Device null.
                switch (ModelInfo.Model)
                {
                    case EModels.SwiftAgent:
                        if (pData.Length == CSwiftAgent.c_iConfigLen)
                            Device = new CSwiftAgent(pData, ref iOffset);
                        break;
                    case EModels.SwiftOB:
                        if (pData.Length == CSwiftTransfer.c_iConfigLen)
                            Device = new CSwiftTransfer(pData, ref iOffset);
                        break;
                    case EModels.SwiftAnalogAgent:
                        if (pData.Length == CSwiftAnalogAgent.c_iConfigLen)
                            Device = new CSwiftAnalogAgent(pData, ref iOffset);
                        break;
                }
            }
            // A block that parsed but fails any part's IsCorrect check is dropped as well.
            if (Device != null && !Device.IsCorrect)
                Device = null;
            return Device;
        }

        public Device.enmDevices Device { get; set; }
    }
}
