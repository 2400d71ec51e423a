using System;
using System.Configuration;
using System.ServiceModel;
using static GALVETIX.Logger.Settings;

namespace GALVETIX.License.LicenseService
{
    /// <summary>
    /// Client of the licence service (<see cref="ILicenseService"/>, SOAP over HTTP). The service hands
    /// out the licence file of an instance; the bytes are checked by the licence library like a file.
    /// </summary>
    public static class LicenseService
    {
        /// <summary>The service address: appSettings "LicenseServiceAddress", else this machine.</summary>
        public static string Address { get; set; } =
            ConfigurationManager.AppSettings["LicenseServiceAddress"] ?? "http://127.0.0.1:8733/LicenseService";

        /// <summary>Makes the service's licence current when the licence library accepts it.</summary>
        public static void LoadLicense(string instanceName)
        {
            byte[] license;
            if (!TryLoadLicense(instanceName, out license))
                return;
            var info = BytesToLicense(license);
            if (info.IsLicenseValid)
                LicenseInfo.Load(info);
        }

        /// <summary>Asks the service for the licence of the instance; false if it can't be reached or has none.</summary>
        public static bool TryLoadLicense(string instanceName, out byte[] license)
        {
            license = null;
            ChannelFactory<ILicenseService> factory = null;
            try
            {
                var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
                binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                factory = new ChannelFactory<ILicenseService>(binding, new EndpointAddress(Address));
                license = factory.CreateChannel().GetLicense(instanceName ?? string.Empty);
                factory.Close();
            }
            catch (Exception ex)
            {
                factory?.Abort();
                ex.WriteLog();
            }
            return license != null && license.Length > 0;
        }

        /// <summary>Loads the bytes into the licence library and reads the licence from it.</summary>
        public static LicenseInfo BytesToLicense(byte[] license)
        {
            lock (typeof(LicenseInfo))
            {
                global::License.Status.LoadLicense(license);
                return LicenseLoader.Load();
            }
        }
    }
}
