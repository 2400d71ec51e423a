/*
 * Returns the resolved address as one string. Only the OnSerialize and OnDeserialize hooks are
 * overridden here; ResponseBase decides when they run.
 */
using System.IO;
using GALVETIX.Map.Objects;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.StreetNameResolving
{
    public class GetAddressResponse : ResponseBase
    {
        /// <summary>
        /// Starts empty, so a response whose text was never set writes a zero-length string.
        /// </summary>
        private string m_text = string.Empty;

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_text);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            m_text = reader.ReadString();
        }
    }
}
