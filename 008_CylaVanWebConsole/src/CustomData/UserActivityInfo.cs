/*
 * Turns a user-activity list from a device policy into an XML-serializable summary with an ID, a
 * caption and an HTML colour string taken from the list image. UserActivityInfoEx adds the list's
 * description. Parameterless constructors let XmlSerializer create both types.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using CylaVan.Objects.Policies.UserActivity;

namespace CylaVan.WebConsole.CustomData
{
    [Serializable]
    [XmlType(Namespace = "http://ralrenex.com/")]
    public class UserActivityInfo
    {
        public UserActivityInfo()
        {
        }

        public UserActivityInfo(PolicyDevicesListUserActivity userActivityList)
        {
            ID = userActivityList.ID;
            Name = userActivityList.Caption;
            // ColorTranslator.ToHtml gives a hex string such as #FF0000 for an unnamed colour with
            // red 255, green 0 and blue 0, and a colour name for a known colour.
            ColorHex = ColorTranslator.ToHtml(Objects.Images.DeviceImageInfoColorResolver.ExtractColor(userActivityList.ListImage));
        }

        /// <summary>
        /// Identifier
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public Int32 ID { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public string Name { get; set; }

        /// <summary>
        /// Color
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public string ColorHex { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://ralrenex.com/")]
    public class UserActivityInfoEx : UserActivityInfo
    {
        public UserActivityInfoEx()
        {
        }

        /// <summary>
        /// The base constructor fills ID, Name and ColorHex first, and then only the description is
        /// added.
        /// </summary>
        public UserActivityInfoEx(PolicyDevicesListUserActivity userActivityList)
            : base(userActivityList)
        {
            Description = userActivityList.Description;
        }

        /// <summary>
        /// Description
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public string Description { get; set; }
    }
}
