using System;

namespace GALVETIX.License
{
    /// <summary>
    /// One licensed radio system type with its station limit, kept in the licence's SystemTypes list
    /// as "Type:Count" (for example "CapacityPlus:5"); a bare "Type" has the limit 0.
    /// </summary>
    public class SystemTypeInfo
    {
        /// <summary>The radio system types, numbered as the dispatch server numbers them.</summary>
        public enum SystemTypes
        {
            DirectChannel = 0, IPSite = 1, CommonChannel = 2, CapacityPlus = 3, ConnectPlus = 4, LinkedCapacityPlus = 5,
            Phone = 6, Intercom = 7, TierIII = 8, CapacityMax = 10, ERDM = 11, Wave = 12, NoRF = 13, Tetra = 14,
            IPChannel = 15, Mobile = 16, TrunkGeneric = 17, Announcement = 18, Teltonika = 19,
        }

        /// <summary>Parses "Type[:Count]"; an unknown type or a malformed count throws, as other malformed licence values do.</summary>
        public SystemTypeInfo(string value)
        {
            var parts = value.Split(':');
            SystemType = (SystemTypes)Enum.Parse(typeof(SystemTypes), parts[0].Trim(), true);
            Count = parts.Length > 1 ? int.Parse(parts[1].Trim()) : 0;
        }

        public SystemTypes SystemType { get; }

        /// <summary>Number of stations of this type the licence allows.</summary>
        public int Count { get; }

        public override string ToString() => SystemType + ":" + Count;

        public string ToDisplay() => SystemType + " (" + Count + ")";
    }
}
