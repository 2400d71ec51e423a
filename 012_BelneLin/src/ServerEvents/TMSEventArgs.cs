/*
 * Event data carrying a device id, a sequence number and text, fixed at construction and exposed
 * read-only.
 */
using System;
namespace BelneLin.ServerEvents;

public class TMSEventArgs : EventArgs
{
    private int m_deviceId;
    private int m_seqNumber;
    private string m_text;

    public TMSEventArgs(int deviceId,
                        int seqNumber,
                        string text)
    {
        m_deviceId = deviceId;
        m_seqNumber = seqNumber;
        m_text = text;
    }

    public int DeviceId => m_deviceId;

    /// <summary>
    /// Exposes the sequence number passed to the constructor as seqNumber.
    /// </summary>
    public int Number => m_seqNumber;

    public string Text => m_text;
}
