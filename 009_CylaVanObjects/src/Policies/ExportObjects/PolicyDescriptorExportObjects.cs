/*
 * Describes a non-system, non-static policy that exports objects of a chosen type to a file, along
 * with scheduler ids and a string-to-string column collation map. Serialize and Deserialize each
 * hold LockManager's lock on the instance and move data in one fixed order: base fields, a version
 * byte, the type's full name, the file path, the scheduler list, then a count followed by
 * key/value pairs. CreatePolicyInfo hands out a PolicyInfoExportObjects that carries only the
 * policy id.
 */
using BelneLin.Helpers;
using GALVETIX.Lock;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CylaVan.Objects.Policies.ExportObjects
{
    public class PolicyDescriptorExportObjects : PolicyDescriptorBase
    {
        private const byte C_VERSION = 1;

        public Type ExportObjectType { get; set; } = typeof(Devices.Device);

        public string FilePath { get; set; } = string.Empty;

        public List<int> Schedulers { get; set; } = [];

        public Dictionary<string, string> ColumnCollations = [];

        public PolicyDescriptorExportObjects() { Name = Properties.Resources.PolicyName_ExportObjects; }
        public PolicyDescriptorExportObjects(BinaryReader reader) : base(reader) { }

        public override PolicyInfoBase CreatePolicyInfo() { return new PolicyInfoExportObjects(ID); }

        public override PolicyTypes PolicyType { get { return PolicyTypes.ExportObjects; } }
        public override bool IsSystem { get { return false; } }
        public override bool IsStatic { get { return false; } }

        public override bool AlwaysStarted { get { return false; } }

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);

                writer.Write(C_VERSION);
                // Only FullName is stored, with no assembly name, and Deserialize resolves it back
                // with Type.GetType.
                writer.Write(ExportObjectType.FullName);
                writer.Write(FilePath);
                Schedulers.Serialize(writer);
                // The count goes first so Deserialize knows how many key/value string pairs
                // follow.
                writer.Write(ColumnCollations.Count);
                foreach (var item in ColumnCollations)
                {
                    writer.Write(item.Key);
                    writer.Write(item.Value);
                }
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);

                // The version is read to keep the stream position right; there is only one layout,
                // so its value is not checked.
                byte vers = reader.ReadByte();
                ExportObjectType = Type.GetType(reader.ReadString());
                FilePath = reader.ReadString();
                Schedulers.Deserialize(reader);

                int count = reader.ReadInt32();
                // Clearing first makes the map hold exactly what the stream contains; a key
                // repeated in the stream keeps its last value through the indexer.
                ColumnCollations.Clear();
                for (int i = 0; i < count; i++)
                {
                    string key = reader.ReadString();
                    string value = reader.ReadString();
                    ColumnCollations[key] = value;
                }
            }
        }
    }

    public class PolicyInfoExportObjects : PolicyInfoBase
    {
        public PolicyInfoExportObjects(int policyId) : base(policyId) { }
    }
}
