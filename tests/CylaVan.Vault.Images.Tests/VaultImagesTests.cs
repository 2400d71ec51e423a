using System;
using System.Drawing;
using System.IO;
using System.Linq;
using BelneLin.Common;
using CylaVan.DeviceWorkflow;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Images;
using CylaVan.Objects.Map;
using CylaVan.Vault;
using CylaVan.Vault.Images;
using CylaVan.Vault.Images.Sets;
using CylaVan.Vault.Sound;
using CylaVan.Vault.Sound.Sip;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CylaVan.Vault.Images.Tests
{
    public class VaultImagesTests
    {
        private static readonly ImageSize[] Sizes = { ImageSize.Images_16, ImageSize.Images_24, ImageSize.Images_32, ImageSize.Images_48 };
        private static readonly DeviceStateColors Colors = DeviceStateColors.GetDefault();

        private static Device NewDevice(DeviceState state) => new Device { DeviceState = state, IconSetGuid = Guid.NewGuid() };

        [Fact]
        public void DeviceIcon_EachStateAndSize_WithOverlay_CachedTheSecondTime()
        {
            var images = Settings.Images;
            var online = NewDevice(DeviceState.Active);
            var offline = NewDevice(0);
            var locked = NewDevice(DeviceState.Active | DeviceState.Locked);
            var alarm = NewDevice(DeviceState.Active);
            alarm.Statuses.Add(new DeviceStatus("sos", "SOS", "", SeverityLevel.Critical));
            foreach (var size in Sizes)
            {
                int px = size.GetImageSize().Width;
                foreach (var device in new[] { online, offline, locked, alarm })
                {
                    var image = images.GetDeviceImage(device, Colors, size, out DeviceImageInfo info);
                    Assert.Equal(new Size(px, px), image.Size);
                    int count = ListOf(images, size).Images.Count;
                    Assert.Same(image, images.GetDeviceImage(device, Colors, size, out _));
                    Assert.Equal(count, ListOf(images, size).Images.Count);
                }
                foreach (var state in new[] { DeviceImageInfo.StateDisabled, DeviceImageInfo.StateOnlineGps, DeviceImageInfo.StateOnlineBeacon,
                             DeviceImageInfo.BackgroundPressedProgress, DeviceImageInfo.BackgroundOnlineBeaconLost, DeviceImageInfo.BackgroundInactiveBeacon,
                             DeviceImageInfo.BackgroundInactiveGps, DeviceImageInfo.BackgroundInterference })
                    Assert.Equal(px, images.GetDefaultDeviceImage(state | DeviceImageInfo.HelpRequest, Colors, size).Width);
            }
            Assert.Equal(DeviceImageInfo.StateOnline, images.CalcDeviceImageInfo(online));
            Assert.Equal(DeviceImageInfo.StateDisabled, images.CalcDeviceImageInfo(offline));
            Assert.Equal(DeviceImageInfo.StateOnline | DeviceImageInfo.Locked, images.CalcDeviceImageInfo(locked));
            Assert.Equal(DeviceImageInfo.StateAlarm, images.CalcDeviceImageInfo(alarm));
            Assert.Equal(DeviceImageInfo.StateOnline | DeviceImageInfo.Killed, images.CalcDeviceImageInfo(NewDevice(DeviceState.Active | DeviceState.Killed)));
            // Of two statuses that replace the main icon, the stronger one decides.
            var coloured = NewDevice(DeviceState.Active);
            coloured.Statuses.Add(new DeviceStatus("busy", "Busy", "", SeverityLevel.Warning, DeviceImageInfo.Orange));
            coloured.Statuses.Add(new DeviceStatus("break", "Break", "", SeverityLevel.Info, DeviceImageInfo.Purple));
            Assert.Equal(DeviceImageInfo.Orange, images.CalcDeviceImageInfo(coloured));
            // A key names size, set, state and colour and comes back through Parse.
            var key = images.GetDeviceImageKey(locked, Colors, ImageSize.Images_24);
            Assert.Equal(key.ToString(), DeviceImageKey.Parse(key.ToString()).ToString());
        }

        private static System.Windows.Forms.ImageList ListOf(ImageContainer images, ImageSize size) =>
            size == ImageSize.Images_16 ? images.DeviceImages16 : size == ImageSize.Images_24 ? images.DeviceImages24
            : size == ImageSize.Images_32 ? images.DeviceImages32 : images.DeviceImages48;

        [Fact]
        public void IconSets_CustomSetListed_ArmySetsAbsentWithoutLicence()
        {
            var custom = new CustomImage { Name = "Forklift", Image48 = new Bitmap(48, 48) };
            Settings.Images.InitDeviceImages(new[] { custom });
            var sets = Settings.Images.GetIconSets();
            Assert.Contains(sets, s => s.IconSetGuid == custom.Guid && s.Caption == "Forklift" && s is CustomDeviceIconSet);
            Assert.Contains(sets, s => s.Caption == "Portable");
            Assert.DoesNotContain(sets, s => s is BaseArmyIconSet);
            Assert.Equal(26, sets.Count);
            Assert.Equal(sets.Select(s => s.Caption).OrderBy(c => c, StringComparer.Ordinal), sets.Select(s => s.Caption));
            // Sizes the custom image lacks are scaled from its 48 px picture.
            var image = Settings.Images.GetDeviceImage(custom.Guid, Colors, DeviceImageInfo.StateOnline, ImageSize.Images_16);
            Assert.Equal(16, image.Width);
        }

        [Fact]
        public void MapObjectAndBeaconIcons_ComposedOnceThenServedByKey()
        {
            var images = Settings.Images;
            var fire = new MapObjectPolygon { ImageType = MapObjectImageInfo.FireDep, IsAlarm = true };
            int index = images.GetMapObjectImageIndex(fire, ImageSize.Images_32);
            Assert.Equal(index, images.GetMapObjectImageIndex(fire, ImageSize.Images_32));
            Assert.Equal($"4_{Guid.Empty}_16_T", images.GetMapObjectKey(fire, ImageSize.Images_32).ToString());
            Assert.Equal(32, images.GetMapObjectImage(fire, ImageSize.Images_32).Width);

            int beacon = images.GetBeaconImageIndex(true, true, false, false, ImageSize.Images_48, true);
            Assert.Equal(beacon, images.DeviceImages48.Images.IndexOfKey("beacon_8_1_0_0_1"));
            Assert.Equal(beacon, images.GetBeaconImageIndex(true, true, false, false, ImageSize.Images_48, true));
            // Every unregistered beacon shares one picture.
            Assert.Equal(images.GetBeaconImageIndex(false, false, true, true, ImageSize.Images_16, false),
                images.GetBeaconImageIndex(false, true, false, false, ImageSize.Images_16, true));
        }

        [Fact]
        public void Export_BmpAndIco_ReadBack()
        {
            var device = NewDevice(DeviceState.Active);
            var key = Settings.Images.GetDeviceImageKey(device, Colors, ImageSize.Images_32);
            string bmp = Settings.Images.GetDeviceImagePathBmp(key.ToString());
            using (var read = new Bitmap(bmp))
            {
                Assert.Equal(new Size(33, 33), read.Size);
                Assert.Equal(ImageContainer.C_TRANSPARENT.ToArgb(), read.GetPixel(32, 32).ToArgb());
            }
            Assert.Null(Settings.Images.GetDeviceImagePathBmp("no such key"));

            Settings.ConsoleImageSetsDirectory = "";
            Assert.Throws<Exception>(() => Settings.Images.GetDeviceImagePathWithAlpha(device, Colors, ImageSize.Images_24));
            Settings.ConsoleImageSetsDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string ico = Settings.Images.GetDeviceImagePathWithAlpha(device, Colors, ImageSize.Images_24);
            Assert.Equal(".ico", Path.GetExtension(ico));
            using (var read = new Bitmap(ico))   // GDI+ has no icon encoder: the picture is stored as PNG
                Assert.Equal(new Size(24, 24), read.Size);
            Assert.Equal(ico, Settings.Images.GetDeviceImagePathWithAlpha(device, Colors, ImageSize.Images_24));
            File.Delete(bmp);
            Directory.Delete(Settings.ConsoleImageSetsDirectory, true);
        }

        [Fact]
        public void Sounds_OpenAsWaveStreams()
        {
            foreach (var stream in new Stream[] { Sounds.Alarm, SipSounds.key0 })
                using (var reader = new BinaryReader(stream))
                    Assert.Equal("RIFF", new string(reader.ReadChars(4)));
        }
    }
}
