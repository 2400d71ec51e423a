/*
 * Converts strings for import and export. Export returns value.ToString(), and Import checks for
 * empty text and minimum length, then cuts the text to MaxLength. It also keeps a default value,
 * exposed through DefaultUniqueValue, that is never null.
 */
using System;
using CylaVan.Objects.Properties;

namespace CylaVan.Objects.ImportExport.Attributes
{
    public class StringImportExportAttribute : BaseImportExportAttribute
    {
        #region Fields

        private String m_defaultValue = string.Empty;

        #endregion//Fields

        #region Public properties
        public Int32 MaxLength { get; set; }

        public Int32 MinLength { get; set; }

        public Boolean AllowEmpty { get; set; } = true;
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
                // A null value becomes the empty string. Any other object is stored as its
                // ToString text.
                m_defaultValue = value?.ToString() ?? string.Empty;
            }
        }
        #endregion // BaseImportExportAttribute

        #region Constructors
        public StringImportExportAttribute(String name)
            : base(name)
        {
        }
        public StringImportExportAttribute(String name, Int32 maxLength)
            : base(name)
        {
            MaxLength = maxLength;
        }
        #endregion//Constructors

        #region Override methods
        public override String Export(Object value)
        {
            return value.ToString();
        }

        public override Object Import(String value)
        {
            // Empty text is rejected only when AllowEmpty is false. With the defaults, "" is
            // returned as "".
            if (!AllowEmpty && (value.Length == 0))
            {
                throw new Exception(Resources.Error_StringEmpty);
            }

            if (value.Length < MinLength)
            {
                throw new Exception(String.Format(Resources.Error_StringLessThanMinLength, MinLength));
            }

            // A MaxLength of 0 means there is no limit. Text longer than the limit is cut rather
            // than rejected, so with MaxLength 3, "abcdef" becomes "abc".
            if (MaxLength == 0)
            {
                return value;
            }

            if (value.Length > MaxLength)
            {
                return value.Substring(0, MaxLength);
            }
            return value;
        }
        #endregion//Override methods
    }
}
