/*
 * Reports the result of a Zebra printer test for one device and request, with its config and error
 * text.
 */
using System;
using BelneLin.ZebraPrinter;

namespace CylaVan.Objects.Event_args
{
    public class TestZebraPrinterEventArgs : EventArgs
    {
        public bool Success { get; private set; }
        public int DeviceID { get; private set; }
        public int RequestID { get; private set; }
        public ZebraConfig ZebraConfig { get; private set; }
        public string Error { get; private set; }

        /// <summary>
        /// Takes success first, then the device id and then the request id, in a different order
        /// from the Swift args.
        /// </summary>
        public TestZebraPrinterEventArgs(bool success, int deviceId, int requestId, ZebraConfig zebraConfig, string error)
        {
            Success = success;
            DeviceID = deviceId;
            RequestID = requestId;
            ZebraConfig = zebraConfig;
            Error = error;
        }
    }
}
