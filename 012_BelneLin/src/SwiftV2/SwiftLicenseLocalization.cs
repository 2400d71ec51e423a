/*
 * Turns a license flag set into display text. A value of 0 gives an empty string and a value of
 * exactly Demo gives "Demo"; otherwise the GPS Tracker and Motion Detection names are joined with
 * a comma.
 */
using BelneLin.SwiftV2.Messages.GetSet;

namespace BelneLin.SwiftV2
{
    public static class SwiftLicenseLocalization
    {
        public static string Localize(SwiftLicenseEnum license)
        {
            string res;
            if (license == 0)
            {
                res = string.Empty;
            }
            else if (license == SwiftLicenseEnum.Demo)
            {
                res = "Demo";
            }
            else
            {
                string resGpsTracker = string.Empty;
                string resMotionDetection = string.Empty;

                if (license.HasFlag(SwiftLicenseEnum.GpsTracker))
                {
                    resGpsTracker = "GPS Tracker";
                }

                if (license.HasFlag(SwiftLicenseEnum.MotionDetection))
                {
                    resMotionDetection = "Motion Detection";
                }

                res = resGpsTracker + ", " + resMotionDetection;
            }

            // Trimming removes the separator when one flag or none is set, so ", Motion Detection"
            // becomes "Motion Detection" and ", " becomes empty.
            return res.Trim(',', ' ');
        }
    }
}
