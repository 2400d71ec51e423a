/*
 * Describes a policy that imports objects of a chosen type from a file, with flags for deleting
 * objects missing from the file and for reacting to file changes, plus scheduler ids, a column
 * collation map and a passwords-encrypted flag. Under LockManager's lock on the instance,
 * Serialize writes base fields, a version byte and then each field in a fixed order, and
 * Deserialize reads them back in that order. PasswordsEncrypted is the last field and is read only
 * when the stored version byte is 2 or more. CreatePolicyInfo returns a PolicyInfoImportObjects
 * holding just the id.
 */
using BelneLin.Helpers;
using GALVETIX.Lock;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CylaVan.Objects.Policies.ImportObjects
{
    public class PolicyDescriptorImportObjects : PolicyDescriptorBase
    {
        /// <summary>
        /// Written into every stream; Deserialize compares it to decide whether the trailing
        /// PasswordsEncrypted flag is present.
        /// </summary>
        private const byte C_VERSION = 2;

        public Type ImportObjectType { get; set; } = typeof(Devices.Device);

        public string FilePath { get; set; } = string.Empty;

        public bool DeleteObjectsNotInFile { get; set; }

        /// <summary>
        /// Defaults to true for a new descriptor; Deserialize always overwrites it.
        /// </summary>
        public bool UpdateOnFileChanged { get; set; } = true;

        public List<int> Schedulers { get; set; } = [];

        public Dictionary<string, string> ColumnCollations = [];

        public bool PasswordsEncrypted {  get; set; }

        public PolicyDescriptorImportObjects() { Name = Properties.Resources.PolicyName_ImportObjects; }
        public PolicyDescriptorImportObjects(BinaryReader reader) : base(reader) { }

        public override PolicyInfoBase CreatePolicyInfo() { return new PolicyInfoImportObjects(ID); }

        public override PolicyTypes PolicyType { get { return PolicyTypes.ImportObjects; } }
        public override bool IsSystem { get { return false; } }
        public override bool IsStatic { get { return false; } }

        public override bool AlwaysStarted { get { return false; } }

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);

                writer.Write(C_VERSION);
                writer.Write(ImportObjectType.FullName);
                writer.Write(FilePath);
                writer.Write(DeleteObjectsNotInFile);
                writer.Write(UpdateOnFileChanged);
                Schedulers.Serialize(writer);
                writer.Write(ColumnCollations.Count);
                foreach (var item in ColumnCollations)
                {
                    writer.Write(item.Key);
                    writer.Write(item.Value);
                }
                // Kept after the collation pairs because it is the only field gated by version in
                // Deserialize.
                writer.Write(PasswordsEncrypted);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);

                byte vers = reader.ReadByte();
                ImportObjectType = Type.GetType(reader.ReadString());
                FilePath = reader.ReadString();
                DeleteObjectsNotInFile = reader.ReadBoolean();
                UpdateOnFileChanged = reader.ReadBoolean();
                Schedulers.Deserialize(reader);
                int count = reader.ReadInt32();
                // Cleared so that reloading does not merge with previous entries; duplicate keys
                // in the stream keep the last value.
                ColumnCollations.Clear();
                for (int i = 0; i < count; i++)
                {
                    string key = reader.ReadString();
                    string value = reader.ReadString();
                    ColumnCollations[key] = value;
                }
                // For a version-1 stream nothing more is read, and PasswordsEncrypted keeps its
                // existing value, which is false on a fresh instance.
                if (vers >= 2)
                {
                    PasswordsEncrypted = reader.ReadBoolean();
                }
            }
        }
    }

    public class PolicyInfoImportObjects : PolicyInfoBase
    {
        public PolicyInfoImportObjects(int policyId) : base(policyId) { }
    }
}
