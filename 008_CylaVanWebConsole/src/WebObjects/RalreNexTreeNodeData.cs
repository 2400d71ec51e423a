/*
 * Defines the serializable data objects the web console returns to its clients. BaseTreeNodeData
 * holds an ID and a name for tree nodes, and UserActivityNodeData fills them from a user-activity
 * policy entry. Information is the result record the web methods return for radio operations; its
 * task-ID constructor chains to the base constructor and then sets TaskID.
 */
using System;
using System.ComponentModel;
using CylaVan.Objects;
using CylaVan.Objects.Devices;
using CylaVan.Objects.JobTickets;
using CylaVan.Vault;
using BelneLin.Common;
using GALVETIX.Time;
using CylaVan.WebConsole.Helpers;

namespace CylaVan.WebConsole.WebObjects
{
	[Serializable]
	public abstract class BaseTreeNodeData
	{
		/// <summary>
		/// The setter is protected, so only derived classes such as UserActivityNodeData assign the
		/// ID, while Name stays publicly settable.
		/// </summary>
		public string ID { get; protected set; }
		public string Name { get; set;}
	}

    [Serializable]
    public class Information
    {
        public bool Success { get; set; }
        public SeverityLevel Severity { get; set; }

        [DefaultValue("No radio")]
        public string Radio { get; set; }

        [DefaultValue("")]
        public string Message { get; set; }

		[DefaultValue(0)]
		public int TaskID { get; set; }

        [DefaultValue("")]
        public string Date { get; set; }

        public Information() { }

        /// <summary>
        /// Severity is set to Information whatever success holds, and the time is stored as ISO
        /// text rather than as a date object.
        /// </summary>
        public Information(string radio, string message, bool success, DateTimeEx date)
        {
            Radio = radio;
            Message = message;
            Success = success;
            Date = date.ToIso();
            Severity = SeverityLevel.Information;
        }

        public Information(string radio, string message, bool success, DateTimeEx date, int taskId)
			: this(radio, message, success, date)
		{
			TaskID = taskId;
		}
    }

	[Serializable]
	public class UserActivityNodeData : BaseTreeNodeData
	{
		public string Image { get; private set;}

		/// <summary>
		/// Stores the activity's numeric ID as text and its caption, and resolves a small default
		/// device image from the activity's list image.
		/// </summary>
		public UserActivityNodeData(CylaVan.Objects.Policies.UserActivity.PolicyDevicesListUserActivity activity)
		{
			ID = activity.ID.ToString();
			Name = activity.Caption;
			Image = Images.Instanse.GetDefaultDeviceImage(activity.ListImage, Vault.Images.ImageSize.Small);
		}

		/// <summary>
		/// Parameterless constructor lets serializers create the object before setting its
		/// properties.
		/// </summary>
		public UserActivityNodeData(){}
	}
}
