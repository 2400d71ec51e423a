/*
 * Event data holding a device id and a command string, set in the constructor and only read
 * afterwards.
 */
using System;
namespace BelneLin.ServerEvents;

public class DTMFEventArgs : EventArgs
{
    private int m_deviceId;
    private string m_command;

    public DTMFEventArgs(int deviceId, string command)
    {
        m_deviceId = deviceId;
        m_command = command;
    }

    public int DeviceId => m_deviceId;

    public string Command => m_command;
}
