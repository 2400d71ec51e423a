/*
 * Kinds of call party, with zero meaning none. SipRedirectRequest sends it as one byte.
 */
namespace CylaVan.Objects.Sip
{
    public enum ContactType
    {
        None = 0,
        Dispatcher = 1,
        Radio = 2,
        SipAbonent = 3,
        RadioGroup = 4,
        UserGroup = 5,
        User = 6
    }    
}
