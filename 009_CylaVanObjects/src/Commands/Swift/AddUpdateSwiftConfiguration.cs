/*
 * Sends one SwiftConfiguration to be added or updated. The configuration writes its own fields. On
 * receipt, a new SwiftConfiguration is built directly from the reader, so both sides depend on
 * that class keeping its read and write orders aligned.
 */
using System.IO;
using CylaVan.Objects.Swift;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Swift
{
    public class AddUpdateSwiftConfiguration : RequestBase
    {
        private SwiftConfiguration m_swiftConfiguration;

        public AddUpdateSwiftConfiguration()
        {
            
        }

        public AddUpdateSwiftConfiguration(SwiftConfiguration swiftConfiguration)
        {
            m_swiftConfiguration = swiftConfiguration;
        }
        
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqAddUpdateSwiftConfiguration; }
        }

        public SwiftConfiguration SwiftConfiguration {
            get { return m_swiftConfiguration; }
            set { this.m_swiftConfiguration = value; }
        }

        /// <summary>
        /// Calls Serialize as declared on ObjectBase&lt;int&gt; through a cast. The configuration
        /// must be set first, because the parameterless constructor leaves it null.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            ((ObjectBase<int>)SwiftConfiguration).Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_swiftConfiguration = new SwiftConfiguration(reader);
        }
    }
}
