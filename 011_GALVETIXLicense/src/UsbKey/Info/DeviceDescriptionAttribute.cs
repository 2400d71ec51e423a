/*
 * Attribute that tags fields or classes with a display name and a group, and also supplies string
 * constants intended as name arguments. It can be applied once per target and is not inherited by
 * derived classes.
 */
using System;

namespace GALVETIX.License.UsbKey.Info
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class, Inherited = false), Serializable]
    public class DeviceDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Display-name constants to pass as the name argument. Because they are compile-time
        /// constants, changing one requires rebuilding every assembly that embeds its value.
        /// </summary>
        public const string SwiftSt001 = "Swift ST001";
        public const string SwiftA001A002 = "Swift A001/A002";
        public const string SwiftIndoor = "Swift Indoor";
        public const string SwiftTr001 = "Swift TR001";
        public const string SwiftDt500 = "Swift DT500";
        public const string Swift232 = "Swift 232";
        public const string SwiftA100 = "Swift A100";
        public const string SwiftA200 = "Swift A200";
        public const string SwiftDT600 = "Swift DT600";
        public const string SwiftDt200 = "Swift DT200";
        public const string MototrboGob = "MOTOTRBO GOB";
        public const string RalrenexM002 = "RalreNex M002";
        public const string RalrenexMd2000 = "RalreNex MD2000";
        public const string SwiftRc001 = "Swift RC001";
        public const string RalrenexKey = "RalreNex Key";
        public const string SwiftSt002 = "Swift ST002";

        /// <summary>
        /// Both properties have public setters, so named arguments in an attribute usage can
        /// override the constructor values.
        /// </summary>
        public string NameValue { get; set; }
        public string BelongGroup { get; set; }

        public DeviceDescriptionAttribute(string name, string group)
        {
            NameValue = name;
            BelongGroup = group;
        }
    }
}
