/*
 * Signals a license limit. Only a null errorText falls back to the resource message; an empty
 * string is kept as given.
 */
using CylaVan.Objects.Properties;
using BelneLin.Exceptions;

namespace CylaVan.Objects.Exceptions
{
    public class LicenseLimitException : NSException
    {
        public LicenseLimitException(string errorText = null) : base(ExceptionCodes.LicenseLimitation, errorText ?? Resources.LicenseLimit_Object)
        {

        }
    }
}
