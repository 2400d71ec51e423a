/*
 * Wraps an integer event id that ToString writes as text and Parse reads back with int.Parse.
 */
namespace BelneLin.ServerEvents;

public class CustomEvent
{
    private int m_eventId;

    public CustomEvent()
    {
    }

    /// <summary>
    /// Throws FormatException for non-numeric text and OverflowException for values outside int.
    /// </summary>
    public static CustomEvent Parse(string value) => new() { EventId = int.Parse(value) };

    public int EventId
    {
        get => m_eventId;
        set => m_eventId = value;
    }

    public override string ToString() => m_eventId.ToString();
}
