/*
 * Joins a policy descriptor, the ID of the device it runs on and that policy's runtime state
 * object into one collection entry. Identity, equality and hashing all come from the state
 * object's Id, not from the device or the policy. The binary form is the device ID, then the
 * descriptor, then the state, and reading must follow the same order.
 */
using System.IO;
using CylaVan.Objects.Devices;
using BelneLin.Common;

namespace CylaVan.Objects.Policies
{
    public class ActivePolicyInfo : ObjectBase
    {
        public ActivePolicyInfo(PolicyDescriptorBase policy, int deviceId, PolicyInfoBase info)
        {
            Policy = policy;
            DeviceID = deviceId;
            PolicyInfo = info;
        }

        /// <summary>
        /// Leaves Policy and PolicyInfo null, so ID, PolicyName and equality throw until
        /// Deserialize or another constructor fills them.
        /// </summary>
        public ActivePolicyInfo()
        {}

        public ActivePolicyInfo(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.ActivePolicy; }
        }

        public override int ID
        {
            // Because this comes from PolicyInfo, replacing PolicyInfo in Update also changes the
            // entry's ID and hash.
            get { return PolicyInfo.Id; }
        }

        public PolicyDescriptorBase Policy { get; private set; }

        public PolicyInfoBase PolicyInfo { get; private set; }

        public int DeviceID { get; private set; }

        public string PolicyName
        {
            get { return Policy.Name; }
        }

        public override void Update(IObjectBase<int> obj)
        {
            var info = obj as ActivePolicyInfo;
            if (info != null)
            {
                BeginUpdate();
                // Only the state object is taken over. Policy and DeviceID keep their current
                // values.
                PolicyInfo = info.PolicyInfo;
                EndUpdate();
            }
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        /// <summary>
        /// Two entries are equal when their state Ids match, even if the devices or policies
        /// differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            var item = obj as ActivePolicyInfo;
            if (item != null)
                return ID.Equals(item.ID);
            return base.Equals(obj);
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(DeviceID);
            Policy.Serialize(writer);
            PolicyInfo.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceID = reader.ReadInt32();
            // The factory reads the descriptor and chooses its concrete type. CreatePolicyInfo
            // then makes a state object of the matching type, which reads the remaining bytes. Its
            // constructor draws a fresh Id from the shared counter, and the stored Id read next
            // overwrites it.
            Policy = PolicyFactory.CreatePolicy(reader);
            PolicyInfo = Policy.CreatePolicyInfo();
            PolicyInfo.Deserialize(reader);
        }
    }
}
