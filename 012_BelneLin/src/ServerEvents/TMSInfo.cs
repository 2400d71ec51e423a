/*
 * Read-only record of a DateTimeEx date, a sequence number and text, built only inside its
 * assembly.
 */
using GALVETIX.Time;

namespace BelneLin.ServerEvents;

public class TMSInfo
{
    private DateTimeEx m_date;
    private int m_seqNumber;
    private string m_text;

    /// <summary>
    /// Internal, so code outside the assembly can read instances but cannot create them.
    /// </summary>
    internal TMSInfo(DateTimeEx date, int seqNumber, string text)
    {
        m_date = date;
        m_seqNumber = seqNumber;
        m_text = text;
    }

    public DateTimeEx Date => m_date;

    public int Number => m_seqNumber;

    public string Text => m_text;
}
