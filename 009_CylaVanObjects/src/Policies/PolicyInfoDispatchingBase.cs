/*
 * Adds alarm addressing to policy state: a single user ID and a list of dispatch role IDs that
 * should receive the policy's alarms. TestAlarmReceiver applies these settings to a user. Both
 * values are written after the base data.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Users;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies
{
    public abstract class PolicyInfoDispatchingBase : PolicyInfoBase
    {
        public List<int> UserRolesReceivingAlarm { get; set; } = new List<int>();

        protected PolicyInfoDispatchingBase(int policyId)
            : base(policyId)
        {
        }

        public int UserReceivingAlarm { get; set; }

        public bool TestAlarmReceiver(UserInfo user)
        {
            // A zero user ID means no receiver has been chosen, so every user passes and the role
            // list is not consulted.
            if (UserReceivingAlarm == 0)
                return true;

            // A user whose dispatch role is -1 passes whatever receiver is set. Otherwise the user
            // passes by matching ID, or by a positive role in the list. For example, with receiver
            // 12 and roles [3], user 5 in role 3 passes.
            if (user.RoleDispatchId == -1)
                return true;

            if (UserReceivingAlarm == user.ID)
                return true;

            if (user.RoleDispatchId > 0 && UserRolesReceivingAlarm.Exists(roleId => user.RoleDispatchId == roleId))
                return true;

            return false;
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            UserRolesReceivingAlarm.Serialize(writer);
            writer.Write(UserReceivingAlarm);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            UserRolesReceivingAlarm.Deserialize(reader);
            UserReceivingAlarm = reader.ReadInt32();
        }
    }
}
