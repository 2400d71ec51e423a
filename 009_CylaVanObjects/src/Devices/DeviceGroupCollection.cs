/*
 * Sorts a copy of the group collection by name using StringLogicalComparer and breaks ties by
 * RadioID. The copy is taken under the collection's lock, and the collection itself is not
 * reordered.
 */
using GALVETIX.Lock;
using BelneLin.Helpers;
using System;
using System.Collections.Generic;

namespace CylaVan.Objects.Devices
{
	public class DeviceGroupCollection : ObjectCollectionBase<DeviceGroup>
	{
		/// <summary>
		///     Get list of objects sorted by name
		/// </summary>
		public override List<DeviceGroup> GetSortedByName()
		{
			using (LockManager.Lock(this))
			{
				var list = new List<DeviceGroup>(this);
				list.Sort(delegate (DeviceGroup x, DeviceGroup y)
				{
					var cmp = StringLogicalComparer.Compare(x.Name, y.Name);
					if (cmp != 0) return cmp;
					return x.RadioID.CompareTo(y.RadioID);
				});

				return list;
			}
		}
	}
}
