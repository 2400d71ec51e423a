/*
 * POP3 authentication modes, each given its own single-bit value.
 */
namespace CylaVan.Objects.Email
{
    public enum Pop3AuthType
    {
        Anonymous = 0x001,
        Basic = 0x002,
        NTLM = 0x004,
    }
}
