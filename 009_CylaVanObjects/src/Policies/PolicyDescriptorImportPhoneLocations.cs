/*
 * Describes a system policy that imports phone locations from a path, together with the list of
 * location fields to take in. Its state objects are created as PolicyInfoImportPhoneLocations,
 * bound to this descriptor's ID. Serialize and Deserialize both hold a lock on the instance. After
 * the base data they write or read a version byte, the path, a one-byte field count and one byte
 * per field.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policies.ImportPhoneLocations;
using CylaVan.Objects.Properties;
using CylaVan.Objects.Sip;
using GALVETIX.Lock;

namespace CylaVan.Objects.Policies
{
    public class PolicyDescriptorImportPhoneLocations : PolicyDescriptorBase
    {
        private const byte C_VERSION = 1;

        public string ImportPath
        {
            get;
            set;
        } = string.Empty;

        /// <summary>
        /// The list is read-only as a property but can be changed in place. Deserialize clears it
        /// before refilling.
        /// </summary>
        public List<PhoneLocation.Fields> Fields { get; } = new List<PhoneLocation.Fields>();

        public PolicyDescriptorImportPhoneLocations()
        {
            // Only the parameterless constructor sets the display name. The reader constructor
            // leaves the name to the base class.
            Name = Resources.PolicyName_ImportPhoneLocations;
        }

        public PolicyDescriptorImportPhoneLocations(BinaryReader reader)
            : base(reader)
        { }

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoImportPhoneLocations(ID);
        }

        public override PolicyTypes PolicyType
        {
            get { return PolicyTypes.ImportPhoneLocations; }
        }

        public override bool IsSystem
        {
            get { return true; }
        }

        public override bool IsStatic
        {
            get { return false; }
        }

        public override bool AlwaysStarted
        {
            get { return false; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write(C_VERSION);
                writer.Write(ImportPath);
                // The count and each field value are stored as single bytes, so the format holds
                // at most 255 fields, each with a numeric value from 0 to 255.
                writer.Write((byte)Fields.Count);
                for (int i = 0; i < Fields.Count; i++)
                    writer.Write((byte)Fields[i]);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                // version
                reader.ReadByte();
                ImportPath = reader.ReadString();
                int count = reader.ReadByte();
                Fields.Clear();
                for (int i = 0; i < count; i++)
                    Fields.Add((PhoneLocation.Fields) reader.ReadByte());
            }
        }
    }
}
