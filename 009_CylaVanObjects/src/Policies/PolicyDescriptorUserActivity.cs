/*
 * Describes the system user activity policy. It keeps an ordered set of user activity lists, by
 * default an off-duty list marked as default and an on-duty list. It also holds an inactivity
 * timeout with an option to move to the default list after it, custom colors, and a counter for
 * new list IDs. Its own start and stop conditions are all disabled. Serialize writes the lists,
 * the timeout settings, the colors as ARGB integers and the ID counter. Deserialize reads them
 * back and takes each later block only when the stored version has it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using CylaVan.Objects.Policies.UserActivity;
using CylaVan.Objects.Properties;
using GALVETIX.Lock;

namespace CylaVan.Objects.Policies
{
    public class PolicyDescriptorUserActivity : PolicyDescriptorBase
    {
        #region Class Attributes

        /// <summary>
        /// Current format version; Deserialize adds the timeout block from 2, colors from 3 and the
        /// ID counter from 4.
        /// </summary>
        private const byte C_VERSION = 4;

        #endregion

        #region Constructor

        public PolicyDescriptorUserActivity()
        {
            // The first list is flagged Default. Both lists accept operator commands and a text
            // message, with the value OffDuty or OnDuty.
            PolicyDevicesListUserActivity dlist = new PolicyDevicesListUserActivity();
            dlist.Default = true;
            dlist.Caption = Resources.PolicyUserActivity_OffDuty;
            dlist.Conditions.AllowOperatorCommand = true;
            dlist.Conditions.AllowTextMessage = true;
            dlist.Conditions.TextMessageValue = "OffDuty";
            m_userActivityLists.Add(dlist);

            dlist = new PolicyDevicesListUserActivity();
            dlist.Caption = Resources.PolicyUserActivity_OnDuty;
            dlist.Conditions.AllowOperatorCommand = true;
            dlist.Conditions.AllowTextMessage = true;
            dlist.Conditions.TextMessageValue = "OnDuty";
            m_userActivityLists.Add(dlist);

            SetStartStopConditions();
        }

        public PolicyDescriptorUserActivity(BinaryReader reader)
            : base(reader)
        {
        }

        #endregion

        #region Class Members

        /// <summary>
        /// Field initializers run before the base constructor, so these fields hold their initial
        /// values even on the reader constructor path.
        /// </summary>
        private bool m_moveToDefaultListAfterInactivityTimeout;
        /// <summary>
        /// Default of 10, kept when the data is older than version 2.
        /// </summary>
        private int m_inactivityTimeout = 10;
        private List<PolicyDevicesListUserActivity> m_userActivityLists = new List<PolicyDevicesListUserActivity>();
        private List<Color> m_customColors = new List<Color>();
        /// <summary>
        /// Last ID handed out by NewID; zero means it has not yet been worked out from the lists.
        /// </summary>
        private int m_maxId = 0;

        #endregion

        #region Serialization void

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.LockItem lock2 = LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write(C_VERSION);
                // version 1

                writer.Write(m_userActivityLists.Count);
                foreach (PolicyDevicesListUserActivity activityList in m_userActivityLists)
                {
                    activityList.Serialize(writer);
                }

                // end version 1

                writer.Write(m_moveToDefaultListAfterInactivityTimeout);
                writer.Write(m_inactivityTimeout);
                // end version 2
                writer.Write(m_customColors.Count);
                foreach (Color color in m_customColors)
                {
                    // Colors are stored as 32-bit ARGB values and rebuilt with Color.FromArgb, so
                    // only the value survives, not a named color's identity.
                    writer.Write(color.ToArgb());
                }
                // end version 3

                writer.Write(m_maxId);
                // end version 4
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.LockItem lock2 = LockManager.Lock(this))
            {
                base.Deserialize(reader);
                Name = Resources.PolicyName_UserActivity;
                byte version = reader.ReadByte();
                // version 1
                m_userActivityLists.Clear();
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    PolicyDevicesListUserActivity dlist = new PolicyDevicesListUserActivity(reader);
                    m_userActivityLists.Add(dlist);
                }
                // end version 1
                if (version > 1)
                {
                    m_moveToDefaultListAfterInactivityTimeout = reader.ReadBoolean();
                    m_inactivityTimeout = reader.ReadInt32();
                }
                // end version 2

                if (version > 2)
                {
                    // Colors are cleared only when the data carries them, so version 1 or 2 data
                    // keeps the existing colors.
                    m_customColors.Clear();
                    int colorCount = reader.ReadInt32();
                    for (int i = 0; i < colorCount; i++)
                    {
                        m_customColors.Add(Color.FromArgb(reader.ReadInt32()));
                    }
                    // end version 3
                }

                if (version > 3)
                {
                    // Data before version 4 has no counter, so m_maxId keeps its current value,
                    // and NewID works it out from the lists if that value is zero.
                    m_maxId = reader.ReadInt32();
                    // end version 4
                }
            }
        }
        #endregion

        #region Class Properties

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoUserActivity(ID);
        }
        public override PolicyTypes PolicyType
        {
            get
            {
                return PolicyTypes.UserActivity;
            }
        }
        public override bool IsSystem
        {
            get
            {

                return true;
            }
        }

        public override bool IsStatic
        {
            get
            {
                return true;
            }
        }

        public override bool AlwaysStarted
        {
            get { return true; }
        }

        public override string Name
        {
            get
            {

                return Resources.PolicyName_UserActivity;
            }
            set { }
        }


        #endregion

        #region Methods
        private void SetStartStopConditions()
        {
            // Starts always. All user activity list should overwrite start ond stop condition correctly
            StartCondition.AllowOperatorCommand = false;
            StartCondition.AllowRegistration = false;
            StartCondition.AllowTelemetry = false;
            StartCondition.AllowTextMessage = false;

            StopCondition.AllowOperatorCommand = false;
            StopCondition.AllowRegistration = false;
            StopCondition.AllowTelemetry = false;
            StopCondition.AllowTextMessage = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// A list of user activity lists. Do not create or delete any lists from another thread.
        /// </summary>
        public List<PolicyDevicesListUserActivity> UserActivityLists
        {
            // Returns the live list, so callers change the policy's lists directly.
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

        /// <summary>
        /// Returns the next list ID from the counter, seeding it from the highest list ID when the
        /// counter is zero. With lists 1 and 2 and a zero counter, it becomes 2 and 3 is returned;
        /// with no lists, 1 is returned. At int.MaxValue the counter restarts at 0, so the next ID
        /// is 1.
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
