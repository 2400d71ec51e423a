namespace CylaVan.Objects.Sip
{
    /// <summary>
    /// AfterInvite is zero and is the default mode.
    /// </summary>
    public enum SipInitMode
    {
        AfterInvite,        // wait next event to send invite
        AfterResponse       // wait user response befor waitInviteResponse 
    }
}
