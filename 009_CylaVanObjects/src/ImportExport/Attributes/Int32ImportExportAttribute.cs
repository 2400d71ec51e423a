/*
 * Converts Int32 values to and from decimal text and checks optional bounds on Import. It also
 * keeps a default value, which is exposed through DefaultUniqueValue. The constructors can set
 * only a maximum, or both a minimum and a maximum.
 */
using System;

namespace CylaVan.Objects.ImportExport.Attributes
{
    public class Int32ImportExportAttribute : BaseImportExportAttribute
    {
        #region Fields

        /// <summary>
        /// Backing store for DefaultUniqueValue. It starts at 0.
        /// </summary>
        private Int32 m_defaultValue;

        #endregion // Fields

        #region Public properties
        public Int32 MaxValue { get; set; }

        public Int32 MinValue { get; set; }

        #endregion  //Public properties

        #region BaseImportExportAttribute

        public override Object DefaultUniqueValue
        {
            get
            {
                return m_defaultValue;
            }
            set
            {
                // Convert.ToInt32 also takes other numeric types and numeric strings, so 5L and
                // "5" both store 5. A null value stores 0, and text that is not a number throws.
                m_defaultValue = Convert.ToInt32(value);
            }
        }
        #endregion // BaseImportExportAttribute

        #region Constructors
        public Int32ImportExportAttribute(String name)
            : base(name)
        {
        }
        public Int32ImportExportAttribute(String name, Int32 maxValue)
            : base(name)
        {
            MaxValue = maxValue;
        }
        public Int32ImportExportAttribute(String name, Int32 minValue, Int32 maxValue)
            : base(name)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }
        #endregion//Constructors

        #region Override methods
        public override String Export(Object value)
        {
            if (value is Int32)
            {
                return value.ToString();
            }
            throw new Exception("Value is not Int32");
        }

        public override Object Import(String value)
        {
            Int32 result;
            Boolean parsed = Int32.TryParse(value, out result);
            if (parsed)
            {
                // A MaxValue of 0 means there is no upper limit. With the constructor given (-10,
                // 10), "11" and "-11" both throw and "0" passes. With the name-only constructor,
                // any negative input fails the MinValue check because MinValue stays 0.
                if ((MaxValue > 0) && (result > MaxValue))
                {
                    throw new Exception("Value exceeds max allowed value");
                }
                if (result < MinValue)
                {
                    throw new Exception("Value is less than min allowed value");
                }
                return result;
            }
            // Reached for text that is not a number, such as "abc", and for numbers out of Int32
            // range, such as "2147483648".
            throw new Exception("Cannot parse Int32 value");
        }
        #endregion//Override methods
    }
}
