/*
 * Notification kinds 0 to 2, with TextMessage as the default.
 */
namespace CylaVan.Objects.Policies.SignIn
{
    public enum SignInNotificationType
    {
        TextMessage,
        TextToSpeech,
        Swift
    }
}
