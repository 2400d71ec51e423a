/*
 * Event data pairing a device id with an integer status code; both have getters only, so neither
 * changes after construction.
 */
using System;
namespace BelneLin.ServerEvents;

public class StatusEventArgs : EventArgs
{
    private int m_deviceId;
    private int m_statusCode;

    public StatusEventArgs(int deviceId,
                           int statusCode)
    {
        m_deviceId = deviceId;
        m_statusCode = statusCode;
    }

    public int DeviceId => m_deviceId;
    public int StatusCode => m_statusCode;
}
