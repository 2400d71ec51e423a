/*
 * Text message format choices, SenderText zero through Custom five, implicitly numbered.
 */
using CylaVan.Objects.Telemetry;

namespace CylaVan.Objects.TextMessages
{
    public enum TMSFormatTypes
    {
        SenderText = 0,
        DateText,
        TimeText,
        TimeSenderText,
        TextOnly,
        Custom,
    }
}
