/*
 * Option board types, each with an explicit number from 0 to 14, so reordering the members does
 * not change any value; None is the default.
 */
namespace CylaVan.Objects.Devices
{
    public enum DeviceOptionboardTypes
    {
        None = 0,
        SpriteTw25x_OB = 1,
        Friendly_OB = 2,
        KTERM_OB = 3,
        SwiftV1_OB = 4,
        SpriteTw20x_UsbNonIp = 5,
        SwiftV1Tr001_OB = 6,
        Novox = 7,
        SwiftV2_OB_IP = 8,
        SwiftV2Tr001_OB_IP = 9,
        SwiftDT500_UsbNonIp = 10,
        SpriteTw20x_UsbIp = 11,
        SwiftDT600_UsbIP_IP = 12,
        SwiftDT200_UsbIP_IP = 13,
        Mobile_BT_IP = 14        
    }
}
