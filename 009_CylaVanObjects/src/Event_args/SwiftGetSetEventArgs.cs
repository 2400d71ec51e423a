/*
 * Reports the result of a Swift parameter get or set for one device, tagged with the request id.
 * Each value is set once by the constructor through private setters.
 */
using System;
using BelneLin.SwiftV1.Messages;

namespace CylaVan.Objects.Event_args
{
    public class SwiftGetSetEventArgs : EventArgs
    {
        public bool Success { get; private set; }
        public int DeviceId { get; private set; }
        public SwiftParams SwiftParams { get; private set; }
        public string Error { get; private set; }
        public int RequestId { get; private set; }

        public SwiftGetSetEventArgs(int requestId, bool success, int deviceId, SwiftParams swiftParams, string error)
        {
            RequestId = requestId;
            Success = success;
            DeviceId = deviceId;
            SwiftParams = swiftParams;
            Error = error;
        }
    }

    
}
