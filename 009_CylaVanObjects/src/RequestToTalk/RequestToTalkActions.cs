/*
 * Names ten request-to-talk actions, implicitly numbered from Initiate at zero through Finish at
 * nine.
 */
namespace CylaVan.Objects.RequestToTalk
{
    public enum RequestToTalkActions
    {
        Initiate,
        Subscribe,
        Accept,
        Reject,
        Queue,
        Redirect,
        Unsubscribe,
        Process,
        Close,
        Finish
    }
}
