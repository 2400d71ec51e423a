/*
 * SIP input handling modes, numbered NoAction zero through TelephoneModem eight.
 */
namespace CylaVan.Objects.Sip
{
    public enum SipInputMode
    {
        NoAction,
        PlayMenu,
        CallDispatchers,
        NumberAsRadioId,
        NumberAsMenuItem,
        ReditectToExternalPbx,
        SendTextSms,
        PushToTalk,
        TelephoneModem,
        /// <summary>
        /// Alias sharing PlayMenu's value one, so both names compare equal.
        /// </summary>
        ShowMenu = PlayMenu
    }
}
