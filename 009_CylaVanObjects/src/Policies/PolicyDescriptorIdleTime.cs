/*
 * Describes the system idle-time policy. Its constructor sets telemetry values on the start and
 * stop conditions. Its own serialized data is only a version byte after the base data. It has a
 * fixed resource name, is system and static, and is not always started.
 */
using System.IO;
using CylaVan.Objects.Policies.IdleTime;
using CylaVan.Objects.Properties;
using GALVETIX.Lock;
using BelneLin.ServerEvents;

namespace CylaVan.Objects.Policies
{
    public class PolicyDescriptorIdleTime : PolicyDescriptorBase
    {
        #region Class Attributes

        private const byte C_VERSION = 1;

        #endregion

        #region Class Methods

        public PolicyDescriptorIdleTime()
        {
            // These are defaults for a new policy only; an instance built from a reader takes its
            // condition values from the base data.
            StartCondition.TelemetryVK = 1;
            StopCondition.TelemetryVK = 2;
        }

        public PolicyDescriptorIdleTime(BinaryReader reader)
            : base(reader)
        {
        }

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.LockItem lock2 = LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write(C_VERSION);
            }
        }

        /// <summary>
        /// Reads the base data and then consumes the version byte that Serialize wrote, discarding
        /// its value, so the stream ends up just past this policy's data.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.LockItem lock2 = LockManager.Lock(this))
            {
                base.Deserialize(reader);
                // ReSharper disable once UnusedVariable
                byte tmp = reader.ReadByte();
            }
        }

        #endregion

        #region Properties



        #endregion

        #region New Methods



        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoIdleTime(ID);
        }

        public override PolicyTypes PolicyType
        {
            get { return PolicyTypes.IdleTime; }
        }

        public override bool IsSystem
        {
            get { return true; }
        }

        public override bool IsStatic
        {
            get { return true; }
        }


        public override bool AlwaysStarted
        {
            get { return false; }
        }

        public override string Name
        {
            get { return Resources.PolicyName_IdleTime; }
            // The setter ignores values, so the name is always the resource string.
            set { }
        }
        #endregion

    }
}
