/*
 * Phone location sources; None is zero and the default, Database one.
 */
using System.Security.Cryptography;

namespace CylaVan.Objects.Sip
{
    public enum PhoneLocationTypes
    {
        None,
        Database,
    }
}
