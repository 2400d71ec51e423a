/*
 * Holds the filters of a notification message report over a period and devices: notify class, text
 * filter, channels, sender and recipient lists, display flags and a server recipient. WriteParams
 * always writes the version 5 layout, while ReadParams reads streams from version 0 onward.
 * Version 0 streams bypass the base reader; ReadParamsObsolete reads the report type, name and
 * dates itself, then the old flat fields. Versions before 4 held single device group and
 * dispatcher lists, which ReadParams spreads into the newer sender and recipient lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Messages;
using CylaVan.Objects.Reports;
using CylaVan.Objects.Reports.Filters;
using BelneLin.Helpers;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
	public class NotifyMessagesByFilterReport : ReportByPeriodAndDevices
	{
		#region Constructors

		public NotifyMessagesByFilterReport(ReportEnum reportType, string reportName) : 
			base(reportType, reportName)
		{
		}

		public NotifyMessagesByFilterReport(BinaryReader reader)
			: base(reader)
		{
		}

		#endregion

		#region Public properties

		public ServerRecipient RecipientServer { get; set; }

		public NotifyClass NotifyClass { get; set; }

        public List<int> SenderDevices { get; set; } = new List<int>();

        public List<int> SenderDispatchers { get; set; } = new List<int>();

        public List<int> RecipientDevices { get; set; } = new List<int>();

        public List<int> RecipientLogicalGroups { get; set; } = new List<int>();

        public List<int> RecipientDeviceGroups { get; set; } = new List<int>();

        public List<int> RecipientDispatchers { get; set; } = new List<int>();

        public List<int> RecipientDispatcherGroups { get; set; } = new List<int>();

        public List<int> Groups { get; set; } = new List<int>();

        public List<int> Dispatchers { get; set; } = new List<int>();

        public List<Guid> Channels{ get; set; } = new List<Guid>();

		public string Filter{ get; set; } = string.Empty;

		public bool HideZeroLenAudio { get; set; }

		public bool PrintNotes { get; set; }

		public bool BroadCastCall { get; set; }

		public bool PrintLocation { get; set; }
		
		public bool PrintDetails { get; set; }

		public bool ShowStreetNames { get; set; }

		public bool ServerInternetAccess { get; set; }
        #endregion

        #region Overrides of BaseObject

        public override short ParamVersion => C_VERSION;

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            writer.Write((int) NotifyClass);
			writer.Write(Filter);
			writer.Write(HideZeroLenAudio);
            // Channels are written as a count followed by each Guid's 16 raw bytes, which
            // ReadParams turns back into Guids with new Guid(bytes).
            writer.Write(Channels.Count);
            foreach (var channel in Channels)
            {
                writer.Write(channel.ToByteArray());
            }

			writer.Write(BroadCastCall);
			writer.Write(PrintNotes);
			writer.Write(PrintLocation);
			writer.Write(ServerInternetAccess);
			writer.Write(ShowStreetNames);
			writer.Write(PrintDetails);

            // The seven lists follow in this exact order, which the version 4 branch of ReadParams
            // mirrors. Swapping any two would load ids into the wrong lists.
            SenderDevices.Serialize(writer);
            SenderDispatchers.Serialize(writer);
            RecipientDevices.Serialize(writer);
            RecipientDeviceGroups.Serialize(writer);
            RecipientLogicalGroups.Serialize(writer);
            RecipientDispatchers.Serialize(writer);
            RecipientDispatcherGroups.Serialize(writer);

            // The server recipient is stored as a single byte and is read only for version 5 and
            // later.
            writer.Write((byte)RecipientServer);
        }

        private const short C_VERSION = 5;

        public override void ReadParams(BinaryReader reader, short version)
        {
			// Version 0 streams stored their own header instead of the base parameters, so
			// base.ReadParams must not run for them.
			if (version == 0)
			{
	            ReadParamsObsolete(reader);
	            return;
	        }

            base.ReadParams(reader, version);
            NotifyClass = (NotifyClass) reader.ReadInt32();
            Filter = reader.ReadString();
			HideZeroLenAudio = reader.ReadBoolean();
            int count;
            // Before version 4, a device group list sat at this point, and it becomes
            // RecipientDeviceGroups.
            if (version < 4)
            {
                int groupsCount = reader.ReadInt32();
                RecipientDeviceGroups.Clear();
                for (int i = 0; i < groupsCount; i++)
                {
                    RecipientDeviceGroups.Add(reader.ReadInt32());
                }
            }
            count = reader.ReadInt32();
            Channels.Clear();
            for (int i=0; i<count; i++)
            {
                Channels.Add(new Guid(reader.ReadBytes(16)));
            }

            // Before version 4, one dispatcher list served both roles. For example, ids 7 and 9 in
            // the stream fill both RecipientDispatchers and SenderDispatchers with 7 and 9.
            if (version < 4)
            {
                var dispCount = reader.ReadInt32();
                RecipientDispatchers.Clear();
                SenderDispatchers.Clear();
                for (var i = 0; i < dispCount; i++)
                {
                    var dispId = reader.ReadInt32();
                    RecipientDispatchers.Add(dispId);
                    SenderDispatchers.Add(dispId);
                }
            }

            BroadCastCall = reader.ReadBoolean();
            PrintNotes = reader.ReadBoolean();

            // Version 1 streams stop after PrintNotes, leaving the location, internet-access and
            // street-name flags at their current values.
            if (version > 1)
            {
                PrintLocation = reader.ReadBoolean();
                ServerInternetAccess = reader.ReadBoolean();
                ShowStreetNames = reader.ReadBoolean();
            }

			if (version > 2)
			{
				PrintDetails = reader.ReadBoolean();
			}

            // From version 4, the lists are read directly, in the same order WriteParams emits
            // them.
            if (version > 3)
            {
                SenderDevices.Deserialize(reader);
                SenderDispatchers.Deserialize(reader);
                RecipientDevices.Deserialize(reader);
                RecipientDeviceGroups.Deserialize(reader);
                RecipientLogicalGroups.Deserialize(reader);
                RecipientDispatchers.Deserialize(reader);
                RecipientDispatcherGroups.Deserialize(reader);
            }

            if (version > 4)
            {
                RecipientServer = (ServerRecipient) reader.ReadByte();
            }
        }

        /// <summary>
        /// Reads the version 0 layout, which began with the report type, name and both dates rather
        /// than the base parameters. The start and end are read as Int64 values wrapped as UTC
        /// DateTimeEx. One device list and one dispatcher list each fill both the sender side and
        /// the recipient side, after both sides are cleared.
        /// </summary>
        private void ReadParamsObsolete(BinaryReader reader)
        {
			ReportType = (ReportEnum) reader.ReadInt16();
            Name = reader.ReadString();
			DateBeg = new GALVETIX.Time.DateTimeEx(reader.ReadInt64(), GALVETIX.Time.DateTimeExKind.Utc);
			DateEnd = new GALVETIX.Time.DateTimeEx(reader.ReadInt64(), GALVETIX.Time.DateTimeExKind.Utc);
            NotifyClass = (NotifyClass) reader.ReadInt32();
			Filter = reader.ReadString();
			HideZeroLenAudio = reader.ReadBoolean();
			var senderCount = reader.ReadInt32();
            SenderDevices.Clear();
            RecipientDevices.Clear();
            
			for (var i=0; i<senderCount; i++)
			{
                var devId = reader.ReadInt32();
                SenderDevices.Add(devId);
				RecipientDevices.Add(devId);
			}
			var groupsCount = reader.ReadInt32();
			RecipientDeviceGroups.Clear();
			for (var i=0; i<groupsCount; i++)
			{
				RecipientDeviceGroups.Add(reader.ReadInt32());
			}
			var channelsCount = reader.ReadInt32();
			Channels.Clear();
			for (int i=0; i<channelsCount; i++)
			{
				Channels.Add(new Guid(reader.ReadBytes(16)));
			}
			var dispCount = reader.ReadInt32();
			SenderDispatchers.Clear();
			RecipientDispatchers.Clear();
			for (var i=0; i<dispCount; i++)
			{
				var dispId = reader.ReadInt32();
                SenderDispatchers.Add(dispId);
				RecipientDispatchers.Add(dispId);
			}
			BroadCastCall = reader.ReadBoolean();
			PrintNotes = reader.ReadBoolean();
		}
        #endregion
    }
}
