using System;
using System.Linq;
using NodaTime.TimeZones;

namespace CylaVan.WebConsole.Helpers
{
    public static class NodaTimeHelper
    {
        /// <summary>
        /// Attempts to look up an equivalent to the given IANA time zone ID. 
        /// </summary>
        public static TimeZoneInfo GetTimeZoneByIanaId(string ianaTimeZoneId)
        {
            var tzdb = TzdbDateTimeZoneSource.Default;
            var mapZones = tzdb.WindowsMapping.MapZones;

            // Collects every alias whose canonical ID matches, compared case-insensitively. A
            // Windows mapping listing any alias will then still match.
            var mapZoneIds = tzdb.CanonicalIdMap
                .Where(map => map.Value.Equals(ianaTimeZoneId, StringComparison.OrdinalIgnoreCase))
                .Select(x => x.Key).ToList();
            // Takes the first mapping that contains any alias. When several match, their order in
            // the mapping decides the result.
            var mapZone = mapZones.FirstOrDefault(zoneMap => {
                return zoneMap.TzdbIds.Any(mapZoneIds.Contains); });

            if (mapZone == null) 
            { throw new TimeZoneNotFoundException("Unable to determine the clients timezone using the jsTimezoneDetect plugin"); }

            // Mono knows the zones by their IANA ids only, .NET on Windows by the Windows ids.
            try
            { return TimeZoneInfo.FindSystemTimeZoneById(ianaTimeZoneId); }
            catch (TimeZoneNotFoundException)
            { }

            // FindSystemTimeZoneById throws rather than returning null when the host lacks the
            // zone. That exception reaches the caller unchanged.
            var timezone = TimeZoneInfo.FindSystemTimeZoneById(mapZone.WindowsId);
            if (timezone == null) 
            { throw new TimeZoneNotFoundException("Unable to determine the clients timezone from NodaTime"); }

            return timezone;
        }

        /// <summary>
        /// Attempts to look up an equivalent to the given IANA time zone ID. Gracefully handles unkown Time Zone ID's
        /// </summary>
        public static bool GetTimeZoneByIanaId(string ianaTimeZoneId, out TimeZoneInfo timeZone)
        {
            try
            {
                timeZone = GetTimeZoneByIanaId(ianaTimeZoneId);
                return true;
            }
            catch (Exception ex)
            {
                Settings.Logger.WriteLog(ex);
                timeZone = null;
                return false;
            }
        }
    }
}
