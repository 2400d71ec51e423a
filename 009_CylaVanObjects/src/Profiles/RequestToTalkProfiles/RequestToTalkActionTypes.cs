/*
 * Byte actions 0 to 5; the Call-prefixed names alias Accept, AcceptSelect, Queue and Reject.
 */
namespace CylaVan.Objects.Profiles.RequestToTalkProfiles
{
    public enum RequestToTalkActionTypes : byte
    {
        Accept,
        AcceptSelect, 
        Queue,
        Reject,
        Close, 
        Hide,
        CallHandle = AcceptSelect,
        CallAccept = Accept,
        CallQueued = Queue,
        CallReject = Reject
    }
}
