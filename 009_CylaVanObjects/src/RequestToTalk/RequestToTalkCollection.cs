using GALVETIX.Time;

namespace CylaVan.Objects.RequestToTalk
{
    public class RequestToTalkCollection : ObjectCollectionBase<RequestToTalkInfo>
    {
    }

    /// <summary>One step in the history of a request to talk.</summary>
    public class RequestToTalkActionInfo
    {
        public RequestToTalkActions Action { get; set; }

        public DateTimeEx Time { get; set; }
    }
}
