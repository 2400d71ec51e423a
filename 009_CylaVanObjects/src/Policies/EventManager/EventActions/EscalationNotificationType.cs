/*
 * Escalation step kinds numbered 0 to 6, with TextMessage as the default.
 */
namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public enum EscalationNotificationType
    {
        TextMessage,
        Voice,
        Email,
        Telemetry,
        Pause,
        Sms,
        Swift
    }   
}
