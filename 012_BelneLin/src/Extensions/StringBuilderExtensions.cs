/*
 * Adds conditional line appending to StringBuilder.
 */
using System.Text;
using System.Linq.Expressions;

namespace BelneLin.Extensions
{
    public static class StringBuilderExtensions
    {
        public static StringBuilder AppendLineIf(this StringBuilder instance, bool condition, string value)
        {
            if (condition) instance.AppendLine(value);
            // Returns the same builder whether or not a line was added, so calls can be chained.
            return instance;
        }
    }
}
