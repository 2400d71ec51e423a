// Stand-in for the "UsbHid" USB HID library: the members 011's dongle code calls. No device is
// attached: discovery lists none, a device never connects and nothing is sent or received.
using System;
using System.Collections.Generic;
using UsbHid.USB.Classes.Messaging;

namespace UsbHid
{
    public class UsbHidDeviceInfo
    {
        public ushort Vid { get; set; }
        public ushort Pid { get; set; }
        public byte[] SerialNumber { get; set; }
        public string HardwareName { get; set; }
    }

    public delegate void DataReceivedDelegate(byte[] data);

    public class UsbHidDevice : IDisposable
    {
        public UsbHidDevice(ushort vid, ushort pid, string hidSysPath) { }

        public event DataReceivedDelegate DataReceived;

        public bool Connect() => false;

        public bool SendMessage(IMesage message) => false;

        public virtual void Dispose() => DataReceived = null;
    }
}

namespace UsbHid.USB.Classes
{
    public static class DeviceDiscovery
    {
        public static IEnumerable<UsbHidDeviceInfo> GetAvailableDevices() => new UsbHidDeviceInfo[0];
    }
}

namespace UsbHid.USB.Classes.Messaging
{
    public interface IMesage
    {
        byte[] MessageData { get; }
    }
}
