/*
 * Converts a 64-bit integer property to text and back. Import parses the text and throws when the
 * value is outside MinValue..MaxValue. Export throws for anything that is not a boxed long.
 */
using System;

namespace CylaVan.Objects.ImportExport.Attributes
{
    public class Int64ImportExportAttribute : BaseImportExportAttribute
    {
        private long m_defaultValue;

        public Int64ImportExportAttribute(string name) : base(name)
        {
        }

        public Int64ImportExportAttribute(string name, long maxValue) : base(name)
        {
            MaxValue = maxValue;
        }

        public Int64ImportExportAttribute(string name, long minValue, long maxValue) : base(name)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public long MaxValue { get; set; }
        
        public long MinValue { get; set; }

        public override object DefaultUniqueValue
        {
            get => m_defaultValue;
            set => m_defaultValue = Convert.ToInt64(value);
        }

        public override string Export(object value)
        {
            // Only a boxed long passes this test; a boxed int such as 7 is rejected even though it
            // would convert.
            if (value is long)
                return value.ToString();

            throw new Exception("Value is not Int64");
        }

        public override object Import(string value)
        {
            if (long.TryParse(value, out long val))
            {
                // The upper bound applies only when MaxValue is positive, so with the default of 0
                // there is no maximum.
                if (MaxValue > 0 && val > MaxValue)
                    throw new Exception("Value exceeds max allowed value");

                // With the default MinValue of 0, any negative number throws here.
                if (val < MinValue)
                    throw new Exception("Value is less than min allowed value");

                return val;
            }

            throw new Exception("Cannot parse Int64 value");
        }
    }
}
