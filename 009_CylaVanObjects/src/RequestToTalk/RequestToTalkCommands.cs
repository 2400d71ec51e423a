/*
 * Eight request-to-talk commands; values differ from RequestToTalkActions for shared names, e.g.
 * Accept is zero here.
 */
namespace CylaVan.Objects.RequestToTalk
{
    public enum RequestToTalkCommands
    {
        Accept,
        Reject,
        Queue,
        Redirect,
        Finish,
        Close,
        Process,
        Hide
    }
}
