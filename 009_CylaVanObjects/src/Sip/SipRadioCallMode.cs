namespace CylaVan.Objects.Sip
{
    /// <summary>
    /// CallAfterSipOpen is zero and is the default.
    /// </summary>
    public enum SipRadioCallMode
    {
        CallAfterSipOpen,       // SIP phone will call radio after session open
        CallBeforeSipOpen       // SIP phone wiil call radi before session open
    }
}
