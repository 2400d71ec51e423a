/*
 * A StringWriter whose Encoding property reports an encoding chosen by the caller, which matters
 * to code that reads TextWriter.Encoding, such as XmlWriter when writing its declaration. The text
 * is still kept in the underlying StringBuilder; only the reported encoding changes.
 */
using System.Text;
using System.IO;

namespace BelneLin.Helpers
{
    /// <summary>
    /// StringWriter с расширениями для указания кодировки
    /// </summary>
    public class StringWriterWithEncoding : StringWriter
    {
        /// <summary>
        /// Stays null with the parameterless constructor or a null argument, and then the base
        /// StringWriter encoding is reported.
        /// </summary>
        private Encoding m_encoding;

        public StringWriterWithEncoding()
            : base()
        {
        }

        public StringWriterWithEncoding(Encoding encoding)
            : base()
        {
            m_encoding = encoding;
        }

        public StringWriterWithEncoding(System.IFormatProvider formatProvider, Encoding encoding)
            : base(formatProvider)
        {
            m_encoding = encoding;
        }

        public StringWriterWithEncoding(StringBuilder sb, Encoding encoding)
            : base(sb)
        {
            m_encoding = encoding;
        }

        public StringWriterWithEncoding(StringBuilder sb, System.IFormatProvider formatProvider, Encoding encoding)
            : base(sb, formatProvider)
        {
            m_encoding = encoding;
        }
        public override Encoding Encoding
        {
            get
            {
                return m_encoding != null ? m_encoding : base.Encoding;
            }
        }
    }
}
