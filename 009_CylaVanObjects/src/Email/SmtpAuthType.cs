/*
 * SMTP authentication modes, using the same bit values as POP3.
 */
namespace CylaVan.Objects.Email
{
    public enum SmtpAuthType
    {
        Anonymous = 0x001,
        Basic = 0x002,
        NTLM = 0x004,
    }
}
