namespace CylaVan.Objects.Sip
{
    /// <summary>
    /// AfterSessionOpen is zero and is the default.
    /// </summary>
    public enum SipRadioInitMode
    {
        AfterSessionOpen,   // wait for session open befor initiate
        AfterRadioResponse  // wait user response befor waitInviteResponse 
    }
}
