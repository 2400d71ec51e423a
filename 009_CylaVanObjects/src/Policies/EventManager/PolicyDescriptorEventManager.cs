/*
 * Describes an event-management policy: the event sources that trigger it, region and beacon
 * filters, the actions it runs and its working hours. Serialize writes the base descriptor, a
 * version byte and these parts in a fixed order while holding a lock on this instance. Deserialize
 * reads them in the same order. It uses the version to skip parts missing from older records, and
 * it turns the settings of a version 1 record into event sources.
 */
using CylaVan.Objects.Policies.EventManager.EventActions;
using CylaVan.Objects.Policies.EventManager.EventSources;
using GALVETIX.Lock;
using BelneLin.Helpers;
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager
{
    public sealed class PolicyDescriptorEventManager : PolicyDescriptorBase
    {
        private const byte C_VERSION = 5; 
        public PolicyDescriptorEventManager() : base()
        {
            Name = Properties.Resources.PolicyName_EventManagement;
        }

        /// <summary>
        /// Builds the policy entirely from the stream; unlike the parameterless constructor, it
        /// does not assign the localized policy name to Name.
        /// </summary>
        public PolicyDescriptorEventManager(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public WorkingHours WorkingHours { get; set; } = new WorkingHours();
        private readonly List<EventSource> m_eventSources = new List<EventSource>();
        public List<EventSource> EventSources
        {
            get
            {   
                return m_eventSources;  
            }
        }

        /// <summary>
        /// The capacity of 6 only sizes the list up front; any number of actions can be added.
        /// </summary>
        public List<EventAction> Actions { get; } = new List<EventAction>(6);

        public bool EnableRegions { get; set; }
        /// <summary>
        /// InsideRegions defaults to true, so a fresh instance loaded from a record older than
        /// version 4 keeps true.
        /// </summary>
        public bool InsideRegions { get; set; } = true;
        public bool AllRegions { get; set; } = true;
        public List<int> SelectedRegions { get; } = new List<int>(0);

        public bool EnableBeacons { get; set; }
        public bool AllBeacons { get; set; } = true;
        public List<int> SelectedBeacons { get; } = new List<int>();

        public override void Serialize(BinaryWriter writer)
        {
            // The lock on this instance is held for the whole write, so counts and entries are
            // written together for any code that takes the same lock.
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);

                writer.Write(C_VERSION);

                //m_eventSources
                writer.Write(m_eventSources.Count);
                foreach (var val in m_eventSources)
                {
                    val.Serialize(writer);
                }

                //EventSourceRegions
                writer.Write(EnableRegions);
                // AllRegions is written before InsideRegions, and Deserialize reads them in that
                // same order.
                writer.Write(AllRegions);
                writer.Write(InsideRegions);
                SelectedRegions.Serialize(writer);

                writer.Write(EnableBeacons);
                writer.Write(AllBeacons);
                SelectedBeacons.Serialize(writer);

                //Actions
                writer.Write(Actions.Count);
                foreach (var k in Actions)
                {
                    k.Serialize(writer);
                }

                // WorkingHours goes last, which matches Deserialize reading it only for version 3
                // and later.
                WorkingHours.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            // Cleared because this method can run on an existing instance; Actions is cleared the
            // same way further down.
            m_eventSources.Clear();
            byte version = reader.ReadByte();
            // Version 1 records hold a list of radio numbers instead of event sources. Each
            // enabled StartCondition trigger (DTMF, telemetry, text message) becomes an active
            // event source bound to those radios, and its StartCondition flag is cleared.
            if (version < 2)
            {
                List<int> selectedRadioNumbers = new List<int>();
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    selectedRadioNumbers.Add(reader.ReadInt32());
                }
                if (StartCondition.AllowDTMF)
                {
                    StartCondition.AllowDTMF = false;
                    EventSourceDtmf dtmfSource = new EventSourceDtmf() { DTMFValue = StartCondition.DTMFValue };
                    dtmfSource.ActivationRadios.AddRange(selectedRadioNumbers);
                    dtmfSource.Active = true;
                    m_eventSources.Add(dtmfSource);
                }

                if (StartCondition.AllowTelemetry)
                {
                    StartCondition.AllowTelemetry = false;
                    EventSourceTelemetry source = new EventSourceTelemetry() { TelemetryVK = StartCondition.TelemetryVK, TelemetryEvent = StartCondition.TelemetryEvent };
                    source.ActivationRadios.AddRange(selectedRadioNumbers);
                    source.Active = true;
                    m_eventSources.Add(source);
                }

                if (StartCondition.AllowTextMessage)
                {
                    StartCondition.AllowTextMessage = false;
                    EventSourceTextMessage tm = new EventSourceTextMessage() { Text = StartCondition.TextMessageValue };
                    tm.ActivationRadios.AddRange(selectedRadioNumbers);
                    tm.Active = true;
                    m_eventSources.Add(tm);
                }

                // Operator command start is switched off without a source being created for it.
                StartCondition.AllowOperatorCommand = false;
            }

            // From version 2 on, EventSource.Create is handed the reader once per counted entry to
            // build each source.
            if (version > 1)
            {
                int tmpcount = reader.ReadInt32();
                for (int i = 0; i < tmpcount; i++)
                {
                    EventSource source = EventSource.Create(reader);
                    m_eventSources.Add(source);
                }
            }

            EnableRegions = reader.ReadBoolean();
            AllRegions = reader.ReadBoolean();
            // InsideRegions exists from version 4 and the beacon settings from version 5; older
            // records leave these at their current values.
            if (version > 3)
            {
                InsideRegions = reader.ReadBoolean();
            }
            SelectedRegions.Deserialize(reader);

            if (version > 4)
            {
                EnableBeacons = reader.ReadBoolean();
                AllBeacons = reader.ReadBoolean();
                SelectedBeacons.Deserialize(reader);
            }


            // Actions are present in every version and come after the region and beacon data.
            Actions.Clear();
            int tempcount = reader.ReadInt32();
            for (int i = 0; i < tempcount; i++)
            {
                EventAction action = EventAction.Create(reader);
                Actions.Add(action);
            }

            //С версии V3 (9.3.11) добавлен WorkingHours
            if (version > 2)
            {
                WorkingHours.Deserialize(reader);
            }
         }

        /// <summary>
        /// Creates the info object that carries this policy's ID.
        /// </summary>
        public override PolicyInfoBase CreatePolicyInfo() => new PolicyInfoEventManager(this.ID);
        
        public override PolicyTypes PolicyType => PolicyTypes.EventManager;

        /// <summary>
        /// IsSystem, IsStatic and AlwaysStarted are all false for this policy type.
        /// </summary>
        public override bool IsSystem => false;

        public override bool IsStatic => false;

        public override bool AlwaysStarted => false;
    }

    /// <summary>
    /// Adds nothing to PolicyInfoBase beyond passing the policy ID on.
    /// </summary>
    public class PolicyInfoEventManager : PolicyInfoBase
    {
        public PolicyInfoEventManager(int policyId) : base(policyId) { }
    }
}
