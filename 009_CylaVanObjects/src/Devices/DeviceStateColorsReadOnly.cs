/*
 * Keeps the getters of DeviceStateColors but ignores every assignment to its five entry
 * properties, serving as the shared default that GetDefault returns.
 */
namespace CylaVan.Objects.Devices
{
	public class DeviceStateColorsReadOnly : DeviceStateColors
	{
		public override DeviceStateColor Disabled
		{
			get => base.Disabled;
			set { }
		}

		public override DeviceStateColor Online
		{
			get => base.Online;
			set { }
		}

		public override DeviceStateColor OnlineGps
		{
			get => base.OnlineGps;
			set { }
		}

		public override DeviceStateColor OnlineBeacon
		{
			get => base.OnlineBeacon;
			set { }
		}

		public override DeviceStateColor Alarm
		{
			get => base.Alarm;
			set { }
		}
	}
}
