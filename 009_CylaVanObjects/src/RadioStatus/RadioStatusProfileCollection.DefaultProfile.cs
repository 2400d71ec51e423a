/*
 * Picks out special profiles from the collection by their default and group flags.
 */
using System.Security.Cryptography;

namespace CylaVan.Objects.RadioStatus
{
    public partial class RadioStatusProfileCollection
    {
        public RadioStatusProfile DefaultProfile
        {
            get
            {
                var defaultProfile = Find((item) => item.IsDefault);
                // With no profile flagged default, a new profile is returned, so this getter never
                // yields null.
                if (defaultProfile == null)
                    return new RadioStatusProfile();
                return defaultProfile;
            }
        }

        public RadioStatusProfile GroupProfile
        {
            get
            {
                // Unlike DefaultProfile, this has no fallback; Find's result is returned
                // unchanged.
                return Find((item) => item.IsGroup);
            }


        }

    }
}
