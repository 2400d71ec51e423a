/*
 * Converts byte values to and from text for import and export. Export accepts only a boxed Byte
 * and writes its decimal text. Import parses the text and then checks it against MaxValue and
 * MinValue, which a constructor or the property setters can set. Every failure is raised as a
 * plain Exception.
 */
using System;

namespace CylaVan.Objects.ImportExport.Attributes
{
    public class ByteImportExportAttribute : BaseImportExportAttribute
    {
        #region Constructors
        public ByteImportExportAttribute(String name)
            : base(name)
        {
        }
        public ByteImportExportAttribute(String name, byte maxValue)
            : base(name)
        {
            MaxValue = maxValue;
        }
        #endregion//Constructors

        #region Public properties
        public Byte MaxValue { get; set; }

        public Byte MinValue { get; set; }
        #endregion  //Public properties

        #region Override methods
        public override String Export(Object value)
        {
            if (value is Byte)
            {
                return value.ToString();
            }
            throw new Exception("Value is not byte");
        }

        public override Object Import(String value)
        {
            Byte result;
            Boolean parsed = Byte.TryParse(value, out result);
            if (parsed)
            {
                // A MaxValue of 0 means there is no upper limit. With MaxValue 100, "101" throws
                // here, while with MaxValue 0, "255" passes.
                if ((MaxValue > 0) && (result > MaxValue))
                {
                    throw new Exception("Value exceeds max allowed value");
                }
                // MinValue defaults to 0 and no byte is below 0, so this check only rejects
                // anything once MinValue is set above 0.
                if (result < MinValue)
                {
                    throw new Exception("Value is less than min allowed value");
                }
                return result;
            }
            throw new Exception("Cannot parse byte value");
        }
        #endregion//Override methods
    }
}
