/*
 * Serves as a base for messages that carry up to 32 optional numeric parameters, using the same
 * presence-mask layout as ReportParams. Here every slot, slot 0 included, travels as a
 * variable-length integer. Subclasses fill m_iParams and may set m_iGetMask. The byte-array
 * constructor parses the wire form, RenderParameters writes it, and Serialize and Deserialize keep
 * a fixed-width versioned copy.
 */
using BelneLin.Swift;
using System.IO;
using System.Xml.Serialization;
using BelneLin.Common;

namespace BelneLin.SwiftV2.Messages.GetSet
{
    public abstract class SwiftVar32Params : ISerializableObject
    {
        private const int C_VERSION = 1;

        protected SwiftVar32Params() { }

        /// <summary>
        /// When set, RenderParameters forces the GET and WSELECT bits into the action byte and
        /// appends this value after the parameters.
        /// </summary>
        protected uint? m_iGetMask;

        protected uint?[] m_iParams = new uint?[32];

        [XmlIgnore]
        public ActionMask Action { get; set; }

        public SwiftVar32Params(ActionMask action)
        {
            Action = action;
        }

        public SwiftVar32Params(byte[] data, ref int offset)
        {
            Action = (ActionMask)data[offset++];

            if ((Action & ActionMask.ACTION_GET_MASK) == ActionMask.ACTION_GET_MASK)
            {
                var mask = data.UnPackU32var(ref offset);
                for (var i = 0; i < m_iParams.Length; i++)
                {
                    if ((mask & (1 << i)) > 0)
                        m_iParams[i] = data.UnPackU32var(ref offset);
                }
            }
        }

        protected uint GetParamsMask()
        {
            var mask = 0U;
            for (var i = 0; i < 32; i++)
                if (m_iParams[i] != null) mask |= 1U << i;
            return mask;
        }

        public void RenderParameters(Stream stream)
        {
            var mask = Action;
            // A get mask adds the GET bit itself here instead of requiring it in Action. The SET
            // test below still reads the unmodified Action.
            if (m_iGetMask != null)
                mask |= ActionMask.ACTION_GET_MASK | ActionMask.ACTION_WSELECT_MASK;

            stream.WriteByte((byte)mask);

            if ((Action & ActionMask.ACTION_SET_MASK) == ActionMask.ACTION_SET_MASK)
            {
                stream.PackU32var(GetParamsMask());
                for (int i = 0; i < m_iParams.Length; i++)
                {
                    if (m_iParams[i] != null)
                        stream.PackU32var((uint)m_iParams[i]);
                }
            }

            if (m_iGetMask != null)
                stream.PackU32var((uint)m_iGetMask);
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write((byte)Action);
            writer.Write(GetParamsMask());
            for (var i = 0; i < m_iParams.Length; i++)
            {
                if (m_iParams[i].HasValue)
                    writer.Write(m_iParams[i].Value);
            }
        }

        /// <summary>
        /// The version is read only to stay aligned with Serialize, and slots absent from the mask
        /// keep their prior values.
        /// </summary>
        public void Deserialize(BinaryReader reader)
        {
            var ver = reader.ReadInt32();

            Action = (ActionMask)reader.ReadByte();

            var mask = reader.ReadUInt32();
            for (var i = 0; i < m_iParams.Length; i++)
            {
                if ((mask & (1 << i)) > 0)
                    m_iParams[i] = reader.ReadUInt32();
            }
        }
    }
}
