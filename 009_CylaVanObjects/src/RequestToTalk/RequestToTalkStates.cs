/*
 * Four request-to-talk states, New being zero and the default value.
 */
namespace CylaVan.Objects.RequestToTalk
{
    public enum RequestToTalkStates
    {
        New,
        Accepted,
        Queued,
        Finished
    }
}
