/*
 * Stores a scheduled lone-worker policy: which lone workers and devices it controls, and its
 * working hours. Each selection is an all-flag plus a set of IDs. serializeParameters and
 * deserializeParameters write and read them after a version byte, in one fixed order, for the base
 * class to call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policy.LoneWorker;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policy.Loneworker
{
    public class PolicyDescriptorScheduledLoneWorker : PolicyDescriptorBase
    {
        #region Constants

        private const byte C_VERSION = 1;

        #endregion

        public bool LoneWorkerControlAll { get; set; } = true;
        /// <summary>
        /// A HashSet, so adding the same ID twice keeps one entry.
        /// </summary>
        public HashSet<int> SelectedLoneWorkers { get; } = new HashSet<int>();

        public bool DevicesControlAll { get; set; } = true;
        public HashSet<int> SelectedDevices { get; } = new HashSet<int>();

        public WorkingHours WorkingHours { get; set; } = new WorkingHours();

        #region Constructors and destructors

        public PolicyDescriptorScheduledLoneWorker()
        {
            // Do nothing
        }

        /// <summary>
        /// The base Deserialize fills the fields; property initializers have already created the
        /// sets.
        /// </summary>
        public PolicyDescriptorScheduledLoneWorker(BinaryReader reader)
        {
            Deserialize(reader);
        }

        #endregion

        #region Overriden methods

        protected override void serializeParameters(BinaryWriter writer)
        {
            // Version 1
            writer.Write(C_VERSION);

            // The order is lone-worker flag, lone-worker IDs, device flag, device IDs, working
            // hours; deserializeParameters reads them in exactly this order.
            writer.Write(LoneWorkerControlAll);
            SelectedLoneWorkers.Serialize(writer);

            writer.Write(DevicesControlAll);
            SelectedDevices.Serialize(writer);

            WorkingHours.Serialize(writer);
        }

        protected override void deserializeParameters(BinaryReader reader)
        {
            // The version byte is read but not checked, so every stored payload must have the full
            // version-1 layout.
            reader.ReadByte(); 

            LoneWorkerControlAll = reader.ReadBoolean();
            SelectedLoneWorkers.Deserialize(reader);

            DevicesControlAll = reader.ReadBoolean();
            SelectedDevices.Deserialize(reader);

            WorkingHours.Deserialize(reader);
        }

        #endregion

        #region Overriden properties

        public override PolicyInfoBase CreatePolicyInfo()
        {
            // Returns the lone-worker info type from the LoneWorker namespace, carrying only the
            // ID.
            return new PolicyInfoLoneWorker(ID);
        }

        public override PolicyTypes PolicyType
        {
            get
            {
                return PolicyTypes.ScheduledLoneWorker;
            }
        }

        public override bool IsSystem
        {
            get
            {
                return false;
            }
        }

        public override bool IsStatic
        {
            get
            {
                return false;
            }
        }

        public override bool AlwaysStarted
        {
            get
            {
                return false;
            }
        }
        
        #endregion
    }
}
