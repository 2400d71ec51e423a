using System;
using CylaVan.Objects.Properties;
using BelneLin.Common;

namespace CylaVan.Objects.Custom
{
    public class SystemGroup : ObjectBase
    {
        /// <summary>
        /// Gets system object type
        /// </summary>
        public override ObjectType ObjectType => ObjectType.SystemGroup;

        /// <summary>
        /// Gets system Id
        /// </summary>
        public Guid SystemId { get; }
        
        /// <summary>
        /// Gets system name
        /// </summary>
        public string SystemName { get; }

        /// <summary>
        /// Gets device group Id
        /// </summary>
        public int DeviceGroupId { get; }

        /// <summary>
        /// Gets site Id
        /// </summary>
        public int SiteId { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        public SystemGroup()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SystemGroup(Guid systemId, string systemName, int deviceGroupId, int siteId)
        {
            SystemId = systemId;
            SystemName = systemName;
            DeviceGroupId = deviceGroupId;
            SiteId = siteId;

            // A non-zero site ID adds a site label after the system name. Zero means the name is
            // just the system name.
            Name = siteId != 0
                ? string.Format("{0} ({1})", systemName, string.Format(Resources.Name_SiteN, siteId))
                : systemName;

            // Derived rather than stored, and it may collide. Group and site are weighted
            // differently so that swapping them gives a different value. Large values
            // can also overflow and wrap.
            ID = unchecked((systemId.GetHashCode() * 31 + deviceGroupId) * 31 + siteId);
        }
    }
}
