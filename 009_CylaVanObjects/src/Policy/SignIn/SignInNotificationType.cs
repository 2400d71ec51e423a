/*
 * Sign-in notification channels: TextMessage 0, TextToSpeech 1, Swift 2.
 */
namespace CylaVan.Objects.Policy.SignIn
{
    public enum SignInNotificationType
    {
        TextMessage = 0,
        TextToSpeech = 1,
        Swift = 2
    }
}
