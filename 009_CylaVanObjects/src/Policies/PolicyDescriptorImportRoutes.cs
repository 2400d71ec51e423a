/*
 * Describes a system policy that imports routes from a single path. Its state objects are created
 * as PolicyInfoImportRoutes, bound to this descriptor's ID. Serialize and Deserialize hold a lock
 * on the instance, and after the base data they write or read a version byte and then the path
 * string.
 */
using System.IO;
using CylaVan.Objects.Policies.ImportRoutes;
using CylaVan.Objects.Properties;
using GALVETIX.Lock;

namespace CylaVan.Objects.Policies
{
    public class PolicyDescriptorImportRoutes : PolicyDescriptorBase
    {
        private const byte C_VERSION = 1;

        private string m_importPath = string.Empty;

        public PolicyDescriptorImportRoutes()
        {
            // Only the parameterless constructor sets the display name.
            Name = Resources.PolicyName_ImportRoutes;
        }

        public PolicyDescriptorImportRoutes(BinaryReader reader) : base(reader)
        {
        }

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoImportRoutes(ID);
        }

        public override PolicyTypes PolicyType
        {
            get { return PolicyTypes.ImportRoutes; }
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

        public string ImportPath
        {
            get { return m_importPath; }
            set { m_importPath = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write(C_VERSION);
                // BinaryWriter.Write(string) writes a length prefix followed by the text, and
                // ReadString in Deserialize expects that same layout.
                writer.Write(m_importPath);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                // version
                reader.ReadByte();
                m_importPath = reader.ReadString();
            }
        }
    }
}
