/*
 * Describes the shift-radio-name policy, a system and static policy whose only settings are a form
 * description string and a field index. After the base fields they are stored behind a version
 * byte, and both reading and writing hold the lock manager's lock on this object. The policy's
 * name always comes from resources.
 */
using System.IO;

namespace CylaVan.Objects.Policy.ShiftRadioName
{
    public class PolicyDescriptorShiftRadioName : PolicyDescriptorBase
    {
        #region Constants

        private const byte C_VERSION = 1;

        #endregion

        public PolicyDescriptorShiftRadioName()
        {
        }

        public PolicyDescriptorShiftRadioName(BinaryReader reader) : base(reader)
        {
        }
        
        #region Serialize-Deserialize

        /// <summary>
        /// Layout after the base fields: version byte, form description as a length-prefixed
        /// string, then the field index as Int32. BinaryWriter.Write(string) throws on null, so
        /// FormDescription must not be null here.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            using (GALVETIX.Lock.LockManager.LockItem l = GALVETIX.Lock.LockManager.Lock(this))
            {
                base.Serialize(writer);

                writer.Write(C_VERSION);
                writer.Write(m_formDescription);
                writer.Write(m_fieldIndex);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (GALVETIX.Lock.LockManager.LockItem l = GALVETIX.Lock.LockManager.Lock(this))
            {
                base.Deserialize(reader);

                // overriding stored policy name by new one from resources (for compatibility)
                Name = Properties.Resources.PolicyName_ShiftRadioName;

                // The version byte is read but not checked; the rest of the layout is fixed.
                var version = reader.ReadByte();
                m_formDescription = reader.ReadString();
                m_fieldIndex = reader.ReadInt32();
            }
        }

        #endregion

        #region Implementation

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoShiftRadioName(ID);
        }

        #endregion

        #region Properties

        public override PolicyTypes PolicyType
        {
            get { return PolicyTypes.ShiftRadioName; }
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

        /// <summary>
        /// The setter discards every value, so the name stays the resource string, including after
        /// the assignment in Deserialize.
        /// </summary>
        public override string Name
        {
            get { return Properties.Resources.PolicyName_ShiftRadioName; }
            set { }
        }

        public string FormDescription
        {
            get { return m_formDescription; }
            set { m_formDescription = value; }
        }

        public int FieldIndex
        {
            get { return m_fieldIndex; }
            set { m_fieldIndex = value; }
        }

        #endregion

        #region Fields

        private int m_fieldIndex = 0;
        private string m_formDescription = string.Empty;

        #endregion
    }
}
