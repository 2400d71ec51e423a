/*
 * Pairs a TypeConverter with the name to show for it; the constructor sets both, and both stay
 * writable afterwards.
 */
using System.ComponentModel;

namespace CylaVan.Objects.Custom
{
    public class DisplayableConverter
    {
        public TypeConverter Converter { get; set; }
        public string DisplayName { get; set; }

        public DisplayableConverter(TypeConverter converter, string displayName)
        {
            Converter = converter;
            DisplayName = displayName;
        }
    }
}
