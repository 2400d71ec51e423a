/*
 * Converts DeviceImageInfo flags to a display colour. A custom colour is packed as ARGB into the
 * upper 32 bits, next to the CustomStatus flag, and ExtractColor reads it back from there.
 */
using System.Drawing;

namespace CylaVan.Objects.Images;

public static class DeviceImageInfoColorResolver
{
  public static Color ExtractColor(this DeviceImageInfo deviceImageInfo)
  {
    // CustomStatus is checked first, so it takes precedence over the fixed-colour flags below.
    if (deviceImageInfo.HasFlag(DeviceImageInfo.CustomStatus))
      return Color.FromArgb((int)((long)deviceImageInfo >> 32));
    if (deviceImageInfo.HasFlag(DeviceImageInfo.TaxiOcupped))
      return Color.FromArgb(174, 84, 188);
    if (deviceImageInfo.HasFlag(DeviceImageInfo.PaleBlue))
      return Color.FromArgb(192, 200, 238);
    if (deviceImageInfo.HasFlag(DeviceImageInfo.Orange))
      return Color.FromArgb(238, 138, 34);
    if (deviceImageInfo.HasFlag(DeviceImageInfo.Purple))
      return Color.FromArgb(224, 48, 156);
    return deviceImageInfo.HasFlag(DeviceImageInfo.Sea) ? Color.FromArgb(100, 202, 168) : Color.Empty;
  }

  public static DeviceImageInfo GetDeviceImageInfoWithCustomColor(Color color)
  {
    // Take opaque red as an example: ToArgb returns the negative int 0xFFFF0000. Shifting left by
    // 32 drops the sign extension, and the shift right in ExtractColor followed by the cast to int
    // restores the same int.
    var colorFlag = (DeviceImageInfo)((long)color.ToArgb() << 32);
    return DeviceImageInfo.CustomStatus | colorFlag;
  }
}
