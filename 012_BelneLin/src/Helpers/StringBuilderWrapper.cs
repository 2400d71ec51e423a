using System.Text;

namespace BelneLin.Helpers
{
    /// <summary>
    /// Joins appended parts with a separator (", " unless another is given); empty parts are
    /// left out.
    /// </summary>
    public class StringBuilderWrapper
    {
        private readonly StringBuilder m_builder = new StringBuilder();
        private readonly string m_separator;

        public StringBuilderWrapper() : this(", ") { }

        public StringBuilderWrapper(string separator)
        {
            m_separator = separator;
        }

        public StringBuilderWrapper Append(object value)
        {
            string text = value?.ToString();
            if (string.IsNullOrEmpty(text)) return this;
            if (m_builder.Length > 0) m_builder.Append(m_separator);
            m_builder.Append(text);
            return this;
        }

        public override string ToString() => m_builder.ToString();
    }
}
