/*
 * Holds the filters of a job ticket report over a period and devices: dispatcher and descriptor
 * ids, priorities, a filter string, a template, custom field values per key, visible columns and
 * an overdue-only flag. WriteParams emits them in one fixed order. ReadParams reads the same order
 * but skips fields that older versions lack, leaving those at their current values. Dispatcher ids
 * and priorities are written by hand as a count followed by the items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.JobTickets;
using BelneLin.Reporting;
using BelneLin.Helpers;

namespace CylaVan.Objects.Reporting
{
	public class JobTicketingReport : ReportByPeriodAndDevices
	{
		#region Constructors

		public JobTicketingReport(ReportEnum reportType, string reportName) : 
			base(reportType, reportName)
		{
		}

		public JobTicketingReport(BinaryReader reader)
			: base(reader)
		{
		}

		#endregion

		#region Public properties

		public List<string> ShowColumns { get; set; } = new List<string>();

		private List<int> m_dispatchersId = new List<int>();

		public List<int> DispatchersId
		{
			get => m_dispatchersId;
			set => m_dispatchersId = value;
		}

		private List<int> m_descriptorIds = new List<int>();

		public List<int> DescriptorIds
		{
			get => m_descriptorIds;
			set => m_descriptorIds = value;
		}

		private List<JobPriority> m_priorities = new List<JobPriority>();

		public List<JobPriority> Priorities
		{
			get => m_priorities;
			set => m_priorities = value;
		}

		private Dictionary<int, List<string>> m_customFields = new Dictionary<int, List<string>>();

		/// <summary>
		/// The property has no setter, so callers change the dictionary in place. ReadParams
		/// refills it for version 3 and later.
		/// </summary>
		public Dictionary<int, List<string>> CustomFields
		{
			get => m_customFields;
		}

		private string m_filter = string.Empty;

		public string Filter
		{
			get => m_filter;
			set => m_filter = value;
		}

		private string m_template = string.Empty;

		public string Template
		{
			get => m_template;
			set => m_template = value;
		}

		public bool ShowOnlyOverdue { get; set; }

		#endregion

		#region Overrides of BaseObject

        public override short ParamVersion => 5;

        public override void WriteParams(BinaryWriter writer)
		{
			base.WriteParams(writer);
			writer.Write(m_dispatchersId.Count);
			foreach (var id in m_dispatchersId)
			{
				writer.Write(id);
			}
            m_descriptorIds.Serialize(writer);
            writer.Write(m_priorities.Count);
			foreach (var prio in m_priorities)
			{
				// Each priority takes one byte, so only values from 0 to 255 survive a round trip
				// unchanged.
				writer.Write((byte)prio);
			}
			writer.Write(m_filter);
			writer.Write(m_template);
			writer.Write(m_customFields.Count);
			// Each entry is written as its Int32 key followed by its string list.
			foreach(var field in m_customFields)
			{
				writer.Write(field.Key);
				field.Value.Serialize(writer);
			}
            ShowColumns.Serialize(writer);
            writer.Write(ShowOnlyOverdue);
        }

        public override void ReadParams(BinaryReader reader, short version)
		{
			base.ReadParams(reader, version);
			var dispCount = reader.ReadInt32();
			m_dispatchersId.Clear();
			for (int i = 0; i < dispCount; i++ )
			{
				m_dispatchersId.Add(reader.ReadInt32());
			}
			// Version 1 streams have no descriptor ids, so the list keeps its current contents.
			if (version > 1)
			{
                m_descriptorIds.Deserialize(reader);
			}
			var prioCount = reader.ReadInt32();
			m_priorities.Clear();
			for (int i = 0; i < prioCount; i++)
			{
				m_priorities.Add((JobPriority) reader.ReadByte());
			}
			m_filter = reader.ReadString();
			m_template = reader.ReadString();
			if (version > 2)
			{
				var count = reader.ReadInt32();
				m_customFields.Clear();
				for (int i = 0; i < count; i++)
				{
					var key = reader.ReadInt32();
					// A fresh list is assigned before deserializing, so a key repeated in the
					// stream keeps only its last list.
					m_customFields[key] = new List<string>();
					m_customFields[key].Deserialize(reader);
				}
			}

            if (version > 3)
            {
                ShowColumns.Deserialize(reader);
            }

            if (version > 4)
            {
                ShowOnlyOverdue = reader.ReadBoolean();
            }
        }

        private const short C_VERSION = 5;

        #endregion
    }
}
