/*
 * Holds the settings of a scheduled lone-worker policy and stores them as a versioned binary
 * block: the selected lone worker id, the device selection, the working hours and two flags.
 * serializeParameters always writes the current layout in a fixed order. deserializeParameters
 * reads the version byte first and branches on it. Version 1 data stored a boolean and an id set
 * rather than a single id, and fields added in later versions are read only when the stored
 * version has them. The reader constructor passes the stream to the inherited Deserialize.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CylaVan.Objects.Policies.LoneWorker;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies.Loneworker
{
    public class PolicyDescriptorScheduledLoneWorker : PolicyDescriptorBase
    {
        /// <summary>
        /// Written as the first byte of the block; appending a field means raising this and adding
        /// a matching version check in deserializeParameters.
        /// </summary>
        private const byte C_VERSION = 4;

        public PolicyDescriptorScheduledLoneWorker()
        {
        }

        public PolicyDescriptorScheduledLoneWorker(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public int SelectedLoneWorker { get; set; }
        public bool DevicesControlAll { get; set; } = true;
        public HashSet<int> SelectedDevices { get; }= new HashSet<int>();
        public WorkingHours WorkingHours { get; set; } = new WorkingHours();
        /// <summary>
        /// New Lone Worker User control can affect "Online" radios only
        /// </summary>
        public bool OnlyOnlineRadios { get; set; }
        public bool StopOtherTasks { get; set; }

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoLoneWorker(ID);
        }

        public override PolicyTypes PolicyType => PolicyTypes.ScheduledLoneWorker;

        public override bool IsSystem => false;

        public override bool IsStatic => false;

        public override bool AlwaysStarted => false;

        #region SerializationDeserializationMethods

        protected override void serializeParameters(BinaryWriter writer)
        {
            // The version goes first so that deserializeParameters can decide which of the
            // following fields exist before it reads them.
            writer.Write(C_VERSION);
            writer.Write(SelectedLoneWorker);
            writer.Write(DevicesControlAll);
            SelectedDevices.Serialize(writer);
            WorkingHours.Serialize(writer);
            writer.Write(OnlyOnlineRadios);
            writer.Write(StopOtherTasks);
        }

        protected override void deserializeParameters(BinaryReader reader)
        {
            var version = reader.ReadByte();
            // Version 1 layout: a boolean that is read and discarded, followed by a set of ids
            // where later versions store one int.
            if (version == 1)
            {
                reader.ReadBoolean();
                var set = new HashSet<int>();
                set.Deserialize(reader);
                // An empty set yields 0, and a set with several ids keeps whichever one the set
                // enumerates first.
                SelectedLoneWorker = set.FirstOrDefault();
            }
            else
            {
                SelectedLoneWorker = reader.ReadInt32();
            }

            // From here on, every version shares the same order, so these reads must stay in step
            // with serializeParameters.
            DevicesControlAll = reader.ReadBoolean();
            SelectedDevices.Deserialize(reader);
            WorkingHours.Deserialize(reader);
            // Version 1 and 2 data has no byte for this flag, so OnlyOnlineRadios keeps its
            // current value, which is false on a fresh object.
            if (version >= 3)
            {
                OnlyOnlineRadios = reader.ReadBoolean();
            }
            // Only version 4 data carries StopOtherTasks; older data leaves it unchanged.
            if (version >= 4)
            {
                StopOtherTasks = reader.ReadBoolean();
            }
        }

        #endregion
    }
}
