/*
 * Stores an event-management policy: event sources, actions, region and beacon filters, and
 * working hours. Serialize writes all of it under a lock, after the base policy data and a version
 * byte. Deserialize reads it back in the same order and skips fields that older versions lack.
 * When reading version-1 data, it turns the old start-condition flags into matching event sources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policy.EventManager.EventActions;
using CylaVan.Objects.Policy.EventManager.EventSources;
using CylaVan.Objects.Properties;
using GALVETIX.Lock;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policy.EventManager
{
    /// <summary>
	/// Policy Event manager.
	/// </summary>
	public sealed class PolicyDescriptorEventManager : PolicyDescriptorBase
    {
        #region Constants

        /// <summary>
        /// Each version added fields: Deserialize reads working hours from version 3, InsideRegions
        /// from 4 and the beacon settings from 5.
        /// </summary>
        private const byte C_VERSION = 5;
		#endregion

		#region Private fields

		/// <summary>
		/// Returned as-is by EventSources, so callers edit this same list.
		/// </summary>
		private readonly List<EventSource> m_eventSources = new List<EventSource>();
        private readonly List<EventAction> m_actions = new List<EventAction>(6);

        #endregion

        /// <summary>
        /// Replaced only when reading a stream of version 3 or later; older streams keep this new
        /// default.
        /// </summary>
        public WorkingHours WorkingHours { get; set; } = new WorkingHours();
		#region Public constructors and destructor

		public PolicyDescriptorEventManager()
		{
			Name = Resources.PolicyName_EventManagement;
		}

		/// <summary>
		/// Property initializers run before this body, so every list and default exists before
		/// Deserialize fills them; Name is not set here.
		/// </summary>
		public PolicyDescriptorEventManager(BinaryReader reader)
		{
			Deserialize(reader);
		}

		#endregion

		#region Public properties

		public List<EventSource> EventSources
		{
			get { return m_eventSources; }
		}

		public List<EventAction> Actions
		{
			get { return m_actions; }
		}

		public bool EnableRegions { get; set; }

		/// <summary>
		/// Defaults to true and keeps that value when a stream older than version 4 is read.
		/// </summary>
		public bool InsideRegions { get; set; } = true;

		public bool AllRegions { get; set; } = true;

		public List<int> SelectedRegions { get; } = new List<int>(0);

        public bool EnableBeacons { get; set; }

        public bool AllBeacons { get; set; } = true;

        public List<int> SelectedBeacons { get; } = new List<int>();

        #endregion

        #region Policy methods

        public override void Serialize(BinaryWriter writer)
		{
			// The lock is released when the using block ends, even if a write throws.
			using (LockManager.Lock(this))
			{

                base.Serialize(writer);

				// Written after the base data and before the sources, which is where Deserialize
				// expects it.
				writer.Write(C_VERSION);

				writer.Write(m_eventSources.Count);

				foreach (var source in m_eventSources)
				{
					source.Serialize(writer);
				}

				// These three flags must stay in this order to match the reads in Deserialize.
				writer.Write(EnableRegions);
				writer.Write(AllRegions);
                writer.Write(InsideRegions);

				SelectedRegions.Serialize(writer);

                // New in version 5
                writer.Write(EnableBeacons);
                writer.Write(AllBeacons);
                SelectedBeacons.Serialize(writer);

                // Actions
				writer.Write(m_actions.Count);

				foreach (var action in m_actions)
				{
					action.Serialize(writer);
				}

                // The last field; Deserialize reads it only for version 3 or later.
                WorkingHours.Serialize(writer);
            }
		}

		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);

			// Cleared before the version-specific branches, since both the legacy conversion and
			// the source list add to it.
			m_eventSources.Clear();

			var version = reader.ReadByte();

			// Version 1 has no source list. Instead it stores a list of radio IDs here, and every
			// converted source below uses it.
			if (version < 2)
			{
				#region Convert 1st version

				var radios = new List<int>();
				var radioCount = reader.ReadInt32();

				for (var i = 0; i < radioCount; i++)
				{
					radios.Add(reader.ReadInt32());
				}

                // Each legacy flag is switched off on StartCondition and replaced by an active
                // event source bound to the same radios. Example: with AllowDTMF and
                // AllowTextMessage set, the list gets a DTMF source and then a text-message
                // source, both with the same radio IDs.
                if (StartCondition.AllowDTMF)
                {
                    StartCondition.AllowDTMF = false;

                    var dtmf = new EventSourceDtmf();

                    dtmf.DTMFValue = StartCondition.DTMFValue;
                    dtmf.ActivationRadios.AddRange(radios);
                    dtmf.Active = true;

                    m_eventSources.Add(dtmf);
                }

                if (StartCondition.AllowTelemetry)
                {
                    StartCondition.AllowTelemetry = false;

                    var trans = new EventSourceTelemetry();

                    trans.TelemetryVK = StartCondition.TelemetryVK;
                    trans.TelemetryEvent = StartCondition.TelemetryEvent;
                    trans.ActivationRadios.AddRange(radios);
                    trans.Active = true;

                    m_eventSources.Add(trans);
                }

                if (StartCondition.AllowTextMessage)
                {
                    StartCondition.AllowTextMessage = false;

                    var tm = new EventSourceTextMessage();
                    
                    tm.Text = StartCondition.TextMessageValue;
                    tm.ActivationRadios.AddRange(radios);
                    tm.Active = true;

                    m_eventSources.Add(tm);
                }

                // Always cleared, and no source is created to replace it.
                StartCondition.AllowOperatorCommand = false;

				#endregion
			}

			// EventSource.Create reads each source's own data, so all sources are read before the
			// region fields.
			if (version > 1)
			{
				var sourceCount = reader.ReadInt32();

				for (var i = 0; i < sourceCount; i++)
				{
					m_eventSources.Add(EventSource.Create(reader));
				}
			}

			EnableRegions = reader.ReadBoolean();

			AllRegions = reader.ReadBoolean();

            // Streams before version 4 have no InsideRegions byte, so the property keeps its
            // current value.
            if (version > 3)
            {
                InsideRegions = reader.ReadBoolean();
            }

			SelectedRegions.Deserialize(reader);

            // Beacon settings exist only from version 5; older streams leave them unchanged.
            if (version > 4)
            {
                EnableBeacons = reader.ReadBoolean();

                AllBeacons = reader.ReadBoolean();

                SelectedBeacons.Deserialize(reader);
            }

			// Unlike sources, actions are cleared here, just before the action count is read.
			m_actions.Clear();
			
			// actions
			var count = reader.ReadInt32();

			for (var i = 0; i < count; i++)
			{
                var action = EventAction.Create(reader);

				m_actions.Add(action);
			}

            // Example: a version-4 stream has InsideRegions and WorkingHours but no beacon fields.
            if (version > 2)
                WorkingHours.Deserialize(reader);
        }

		/// <summary>
		/// The info object carries only this policy's ID.
		/// </summary>
		public override PolicyInfoBase CreatePolicyInfo()
		{
			return new PolicyInfoEventManager(ID);
		}

		public override PolicyTypes PolicyType
		{
			get { return PolicyTypes.EventManager; }
		}

		public override bool IsSystem
		{
			get { return false; }
		}

		public override bool IsStatic
		{
			get { return false; }
		}

		public override bool AlwaysStarted
		{
			get { return false; }
		}

		#endregion
	}
}
