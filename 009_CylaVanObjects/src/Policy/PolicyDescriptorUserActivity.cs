/*
 * Defines the user-activity policy, a system policy that is always started and owns an ordered set
 * of device lists, custom colors and settings for returning to the default list after an
 * inactivity timeout. A new instance seeds an off-duty list, flagged as default, and an on-duty
 * list, then turns off every start and stop trigger. Serialize and Deserialize both run under the
 * lock manager's lock on this object and share a versioned layout in which each newer version
 * appends fields. NewID hands out list IDs above the highest one in use and persists its counter
 * with the policy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CylaVan.Objects.Images;
using CylaVan.Objects.Policy.UserActivity;
using CylaVan.Objects.Properties;
using System.Drawing;

namespace CylaVan.Objects.Policy
{
    public class PolicyDescriptorUserActivity : PolicyDescriptorBase
    {
        #region Constants

        /// <summary>
        /// Deserialize reads the later fields only when the stored version is high enough: version
        /// 2 adds the inactivity settings, 3 the custom colors and 4 the ID counter.
        /// </summary>
        private const byte C_VERSION = 4;

        #endregion

        #region Ñtor

        public PolicyDescriptorUserActivity()
        {
            // The off-duty list is the one flagged Default. Both seeded lists can be selected by
            // an operator command or by a text message carrying their value.
            var offDuty = new PolicyDevicesListUserActivity
                          {
                              Default = true,
                              Caption = Resources.PolicyUserActivity_OffDuty,
                          };
            offDuty.Conditions.AllowOperatorCommand = true;
            offDuty.Conditions.AllowTextMessage = true;
            offDuty.Conditions.TextMessageValue = "OffDuty";
            m_userActivityLists.Add(offDuty);

            var onDuty = new PolicyDevicesListUserActivity
                         {
                             Caption = Resources.PolicyUserActivity_OnDuty,
                         };
            onDuty.Conditions.AllowOperatorCommand = true;
            onDuty.Conditions.AllowTextMessage = true;
            onDuty.Conditions.TextMessageValue = "OnDuty";
            m_userActivityLists.Add(onDuty);

            // Every start and stop trigger is turned off, so nothing starts or stops this policy
            // through these conditions.
            SetStartStopConditions();
        }

        /// <summary>
        /// C# runs field initializers before the base constructor, so both lists already exist if
        /// the base reads the stream through the overridden Deserialize.
        /// </summary>
        public PolicyDescriptorUserActivity(BinaryReader reader)
            : base(reader)
        {
        }

        #endregion

        #region Serialize-Deserialize
        
        public override void Serialize(BinaryWriter writer)
        {
            // The lock is held for the whole write, so each count written matches the items that
            // follow, provided other code that changes these lists takes the same lock.
            using (GALVETIX.Lock.LockManager.LockItem l = GALVETIX.Lock.LockManager.Lock(this))
            {
                base.Serialize(writer);

                writer.Write(C_VERSION);
                // Each count is written as Int32 and followed by its items; Deserialize reads the
                // count first and then rebuilds that many items.
                writer.Write(m_userActivityLists.Count);
                foreach (var u in m_userActivityLists)
                {
                    u.Serialize(writer);
                }
                writer.Write(m_moveToDefaultListAfterInactivityTimeout);
                writer.Write(m_inactivityTimeout);

                writer.Write(m_customColors.Count);
                foreach (var color in m_customColors)
                {
                    // Each color is stored as a 32-bit ARGB value and restored with
                    // Color.FromArgb, so a named color comes back as an unnamed color with the
                    // same ARGB value.
                    writer.Write(color.ToArgb());
                }

                // Storing the counter keeps NewID above IDs it has already issued, even after
                // those lists are deleted.
                writer.Write(m_maxId);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (GALVETIX.Lock.LockManager.LockItem l = GALVETIX.Lock.LockManager.Lock(this))
            {
                base.Deserialize(reader);

                // overriding stored policy name by new one from resources (for compatibility)
                Name = Resources.PolicyName_UserActivity;

                var version = reader.ReadByte();
                // Clearing matters when Deserialize runs on an existing instance. Without it, the
                // loaded lists would be appended to the ones already held.
                m_userActivityLists.Clear();
                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var userActivity = new PolicyDevicesListUserActivity(reader);
                    m_userActivityLists.Add(userActivity);
                }

                // A version 1 stream ends after the lists, so the inactivity settings keep their
                // defaults of false and 10.
                if (version > 1)
                {
                    m_moveToDefaultListAfterInactivityTimeout = reader.ReadBoolean();
                    m_inactivityTimeout = reader.ReadInt32();
                }

                if (version > 2)
                {
                    m_customColors.Clear();
                    var colorsCount = reader.ReadInt32();
                    for (var i = 0; i < colorsCount; i++)
                    {
                        m_customColors.Add(Color.FromArgb(reader.ReadInt32()));
                    }
                }

                // For streams older than version 4, m_maxId stays 0, so the first NewID call
                // recomputes it from the loaded list IDs.
                if (version > 3)
                {
                    m_maxId = reader.ReadInt32();
                }
            }
        }

        #endregion

        #region Implementation

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoUserActivity(ID);
        }

        #endregion

        #region Properties

        public override PolicyTypes PolicyType
        {
            get { return PolicyTypes.UserActivity; }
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

        /// <summary>
        /// The setter discards every value, so Name always reads the resource string, whatever the
        /// stream or a caller assigns.
        /// </summary>
        public override string Name
        {
            get { return Resources.PolicyName_UserActivity; }
            set { }
        }

        void SetStartStopConditions()
        {
            StartCondition.AllowOperatorCommand = false;
            StartCondition.AllowRegistration = false;
            StartCondition.AllowTelemetry = false;
            StartCondition.AllowTextMessage = false;
            StopCondition.AllowOperatorCommand = false;
            StopCondition.AllowRegistration = false;
            StopCondition.AllowTelemetry = false;
            StopCondition.AllowTextMessage = false;            
        }

        /// <summary>
        /// Returns the live list rather than a copy. Changes made through it are what Serialize
        /// writes.
        /// </summary>
        public List<PolicyDevicesListUserActivity> UserActivityLists
        {
            get { return m_userActivityLists; }
        }

        public List<Color> CustomColors
        {
            get { return m_customColors; }
        }
        
        public bool MoveToDefaultListAfterInactivityTimeout
        {
            get { return m_moveToDefaultListAfterInactivityTimeout; }
            set { m_moveToDefaultListAfterInactivityTimeout = value; }
        }

        public int InactivityTimeout
        {
            get { return m_inactivityTimeout; }
            set { m_inactivityTimeout = value; }
        }

        #endregion
        
        #region Fields

        private bool m_moveToDefaultListAfterInactivityTimeout = false;
        private int m_inactivityTimeout = 10;
        private int m_maxId = 0;

        private List<PolicyDevicesListUserActivity> m_userActivityLists =
            new List<PolicyDevicesListUserActivity>();
        private List<Color> m_customColors = new List<Color>();

        #endregion

        /// <summary>
        /// Example: with m_maxId at 0 and lists with IDs 3 and 7, m_maxId becomes 7 and the call
        /// returns 8; with no lists it returns 1. At int.MaxValue the counter restarts and returns
        /// 1 without checking the existing IDs.
        /// </summary>
        public int NewID()
        {
            if (m_maxId == 0)
            {
                m_maxId = m_userActivityLists.Count > 0 ? m_userActivityLists.Max(l => l.ID) : 0;
            }
            else if (m_maxId == int.MaxValue)
            {
                m_maxId = 0;
            }

            return ++m_maxId;
        }
    }
}
