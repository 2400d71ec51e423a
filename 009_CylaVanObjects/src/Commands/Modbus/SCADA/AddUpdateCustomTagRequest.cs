/*
 * Request to add or update a batch of custom SCADA tags. It is written as an Int32 count followed
 * by each tag's own serialization.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.SCADA;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Modbus.SCADA
{
    public class AddUpdateCustomTagRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.AddUpdateCustomTagRequest; } }

        /// <summary>
        /// Stays null until the constructor or the property sets it. Serialize needs this list to
        /// be non-null.
        /// </summary>
        private List<CustomScadaTag> m_quieries;

        public List<CustomScadaTag> quieries
        {
            get { return m_quieries; }
            set { m_quieries = value; }
        }

        public AddUpdateCustomTagRequest() { }

        public AddUpdateCustomTagRequest(List<CustomScadaTag> quiries)
        {
            m_quieries = quiries;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(m_quieries.Count);
            foreach (var ct in m_quieries)
            {
                ct.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            var count = reader.ReadInt32();
            // A new list is allocated on read, so a list passed in earlier is left untouched.
            m_quieries = new List<CustomScadaTag>();
            for (var i = 0; i < count; i++)
            {
                // Each tag reads its own fields through its reader constructor, once for each of
                // the count entries.
                m_quieries.Add(new CustomScadaTag(reader));
            }
        }
    }
}
