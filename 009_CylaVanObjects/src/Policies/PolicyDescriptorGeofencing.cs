/*
 * Describes the system geofencing policy: a fixed-name, always-started policy that holds a list of
 * geofencing rules and starts and stops on mobile unit connection and disconnection events.
 * Serialize writes the base data, then a version byte, the rule count, each rule and the restart
 * flag. Deserialize reads that layout back, accepts older versions, and rebuilds each rule from
 * the stream through GeofencingRuleFactory. Serialization and the device and beacon queries hold
 * the LockManager lock on this instance while they walk the rule list. NewID hands out the
 * smallest positive ID that no rule uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policies.Geofencing;
using CylaVan.Objects.Properties;
using GALVETIX.Lock;
using BelneLin.ServerEvents;

namespace CylaVan.Objects.Policies
{
    public class PolicyDescriptorGeofencing : PolicyDescriptorBase
    {
        #region Class Attributes

        /// <summary>
        /// Format version written after the base data; Deserialize treats stored versions below 3
        /// as an empty policy and reads ProcessAllRulesOnRestart only from version 4 on.
        /// </summary>
        private const byte C_VERSION = 4;

        #endregion

        #region Class Members

        private List<GeofencingRuleBase> m_rules = new List<GeofencingRuleBase>();

        #endregion

        #region Class Methods

        public PolicyDescriptorGeofencing()
        {
            // Only this constructor sets the conditions here; an instance built from a reader gets
            // them in Deserialize, after the base data has been read.
            SetStartStopConditions();
        }

        public PolicyDescriptorGeofencing(BinaryReader reader)
            : base(reader)
        {
        }

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.LockItem lck = LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write(C_VERSION);

                // The count goes first so Deserialize knows how many rules to build through the
                // factory.
                writer.Write(m_rules.Count);
                foreach (GeofencingRuleBase rule in m_rules)
                {
                    rule.Serialize(writer);
                }

                writer.Write(ProcessAllRulesOnRestart);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.LockItem lck = LockManager.Lock(this))
            {
                base.Deserialize(reader);
                // Called after base.Deserialize so these fixed conditions replace whatever the
                // base data held.
                SetStartStopConditions();
                Name = Resources.PolicyName_Geofencing;

                // The rules are cleared before the version check, so version 1 or 2 data leaves
                // the policy with no rules.
                m_rules.Clear();
                byte version = reader.ReadByte();
                if (version < 3)
                {
                    /// empty policy
                    return;
                }

                int count = reader.ReadInt32();

                for (int i = 0; i < count; i++)
                {
                    m_rules.Add(GeofencingRuleFactory.CreateGeofencingRule(reader));
                }

                // Version 3 data carries no restart flag, so ProcessAllRulesOnRestart keeps its
                // current value.
                if (version > 3)
                {
                    ProcessAllRulesOnRestart = reader.ReadBoolean();
                }
            }
        }

        private void SetStartStopConditions()
        {
            //Start condition
            StartCondition.AllowOperatorCommand = false;
            StartCondition.AllowRegistration = true;
            StartCondition.RegistrationEvent = ARSEvents.MobileUnitConnection;

            //Stop condition
            StopCondition.AllowOperatorCommand = false;
            StopCondition.AllowRegistration = true;
            StopCondition.RegistrationEvent = ARSEvents.MobileUnitDisconnection;
        }

        #endregion

        #region Properties
        public bool ProcessAllRulesOnRestart { get; set; }

        public override PolicyTypes PolicyType
        {
            get { return PolicyTypes.Geofencing; }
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
            get { return true; }
        }

        public override string Name
        {
            get { return Resources.PolicyName_Geofencing; }
            // ReSharper disable once ValueParameterNotUsed
            set
            {
            }
        }

        public List<GeofencingRuleBase> Rules
        {
            get { return m_rules; }
            set { m_rules = value; }
        }

        #endregion

        #region New Methods

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new Policies.Geofencing.PolicyInfoGeofencing(ID);
        }

        /// <summary>
        /// Tries each candidate from 1 upward and scans every rule for it, returning the first
        /// unused value; with rule IDs 1, 2 and 4, candidates 1 and 2 are found and 3 is returned.
        /// </summary>
        public int NewID()
        {
            for (int i = 1; i < Int32.MaxValue; i++)
            {
                bool found = false;
                foreach (GeofencingRuleBase rule in m_rules)
                {
                    if (rule.ID == i)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    return i;
                }
            }
            // Reached only when every value from 1 to Int32.MaxValue - 1 is already a rule ID.
            throw new IndexOutOfRangeException();
        }

        /// <summary>
        /// Returns true at the first rule that reports the device; an empty rule list gives false.
        /// </summary>
        public bool IsDeviceProcessing(int deviceId)
        {
            using (LockManager.LockItem lck = LockManager.Lock(this))
            {
                foreach (GeofencingRuleBase rule in m_rules)
                {
                    if (rule.IsDeviceProcessing(deviceId))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsBeaconProcessing(int beaconId)
        {
            using (LockManager.LockItem lck = LockManager.Lock(this))
            {
                foreach (var rule in m_rules)
                {
                    // Only beacon-type rules are asked, and the cast relies on a rule that reports
                    // RuleType.Beacon being a BeaconGeofencingRule.
                    if (rule.GeofencingType == RuleType.Beacon)
                    {
                        if (((BeaconGeofencingRule)rule).IsBeaconProcessing(beaconId))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        #endregion




    }
}
