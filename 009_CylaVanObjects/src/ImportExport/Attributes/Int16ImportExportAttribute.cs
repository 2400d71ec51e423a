/*
 * Converts a 16-bit integer property to text and back, with an optional range check on import. The
 * constructors set the bounds. Import parses the text and throws when the value is above MaxValue
 * or below MinValue. Export accepts only a boxed short.
 */
using System;

namespace CylaVan.Objects.ImportExport.Attributes
{
    class Int16ImportExportAttribute : BaseImportExportAttribute
    {
        private short m_defaultValue;

        public Int16ImportExportAttribute(string name) : base(name)
        {
        }

        public Int16ImportExportAttribute(string name, short maxValue) : base(name)
        {
            MaxValue = maxValue;
        }

        public Int16ImportExportAttribute(string name, short minValue, short maxValue) : base(name)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public short MaxValue { get; set; }
        
        public short MinValue { get; set; }

        public override object DefaultUniqueValue
        {
            get => m_defaultValue;
            set => m_defaultValue = Convert.ToInt16(value);
        }

        public override string Export(object value)
        {
            // A boxed int holding 5 fails this test and reaches the exception, even though its
            // value would fit in a short.
            if (value is short)
                return value.ToString();

            throw new Exception("Value is not Int16");
        }

        public override object Import(string value)
        {
            if (short.TryParse(value, out short val))
            {
                // A MaxValue of zero or less turns off the upper bound, so the single-name
                // constructor sets no maximum.
                if (MaxValue > 0 && val > MaxValue)
                    throw new Exception("Value exceeds max allowed value");

                // MinValue defaults to 0, so negative input such as "-5" is rejected unless a
                // lower minimum was given.
                if (val < MinValue)
                    throw new Exception("Value is less than min allowed value");

                return val;
            }

            throw new Exception("Cannot parse Int16 value");
        }
    }
}
