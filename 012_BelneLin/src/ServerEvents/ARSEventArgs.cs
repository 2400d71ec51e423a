/*
 * Event data that pairs a device id with an ARSEvents value; both are set once and read through
 * getters.
 */
using System;
namespace BelneLin.ServerEvents;

public class ARSEventArgs : EventArgs
{
    private int m_deviceId;
    private ARSEvents m_event;

    public ARSEventArgs(int deviceId, ARSEvents tevent)
    {
        m_deviceId = deviceId;
        m_event = tevent;
    }

    public int DeviceId => m_deviceId;
    public ARSEvents Event => m_event;
}
