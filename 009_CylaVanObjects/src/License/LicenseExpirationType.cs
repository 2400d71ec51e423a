/*
 * Four expiry kinds with explicit values 1 to 4; the longer names that follow are aliases of the
 * same four values.
 */
using System.ComponentModel;

namespace CylaVan.Objects.License
{
    public enum LicenseExpirationType
    {
        Demo = 1,
        Support = 2,
        MobileClients = 3,
        TrboSos = 4,
        ApplicationLicenseExpiration = Demo,
        ApplicationSupportPeriodExpiration = Support,
        MobileLicenseExpiration = MobileClients,
        TrbosLicenseExpiration = TrboSos,
    }
}
