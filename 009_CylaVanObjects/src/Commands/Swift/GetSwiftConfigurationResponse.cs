/*
 * Returns all Swift configurations. The wire form is a 32-bit count followed by each
 * configuration's own serialized fields, and Deserialize rebuilds each entry from the reader in
 * turn.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Swift;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Swift
{
    public class GetSwiftConfigurationResponse : ResponseBase
    {
        /// <summary>
        /// The setter swaps in a caller's list. OnDeserialize then clears and refills that same
        /// list object in place.
        /// </summary>
        public List<SwiftConfiguration> SwiftConfigurations { get { return m_swiftConfiguration; } set { m_swiftConfiguration = value; } }

        private List<SwiftConfiguration> m_swiftConfiguration = new List<SwiftConfiguration>();

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_swiftConfiguration.Count);
            foreach (var zone in m_swiftConfiguration)
            {
                ((ObjectBase<int>)zone).Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            var count = reader.ReadInt32();
            // Clearing before the loop keeps only the entries just read. A count of zero leaves
            // the list empty.
            m_swiftConfiguration.Clear();

            for (int i = 0; i < count; i++)
            {
                m_swiftConfiguration.Add(new SwiftConfiguration(reader));
            }
        }

    }
}
