/*
 * Converts Double values to and from invariant-culture text, and checks optional bounds on Import.
 * While EmptyStringIsZero is on, which is the default, zero and the empty string stand for each
 * other.
 */
using System;
using System.Linq;
using System.Globalization;

namespace CylaVan.Objects.ImportExport.Attributes
{
    public class DoubleImportExportAttribute : BaseImportExportAttribute
    {
        #region Object properties

        public Boolean EmptyStringIsZero { get; set; } = true;

        #endregion//Object properties

        #region Constructors
        public DoubleImportExportAttribute(String name)
            : base(name)
        {
        }
        #endregion//Constructors

        #region Public properties
        public Double MaxValue { get; set; }

        public Double MinValue { get; set; }
        #endregion  //Public properties

        #region Override methods
        public override String Export(Object value)
        {
            if (value is Double)
            {
                // With the default setting, 0 exports as "" and Import turns "" back into 0.0. Any
                // other value gets seven decimals, so 1.5 exports as "1.5000000".
                if (EmptyStringIsZero && ((Double)value) == 0)
                    return "";
                else
                    return ((Double)value).ToString("0.0000000", CultureInfo.InvariantCulture);
            }
            throw new Exception("Value is not double");
        }

        public override Object Import(String value)
        {
            if (EmptyStringIsZero && String.IsNullOrEmpty(value))
            {
                return 0.0;
            }
            else
            {
                Double result;
                // NumberStyles.Any with the invariant culture accepts signs, exponents and a dot
                // decimal separator on any machine culture.
                Boolean parsed = Double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
                if (parsed)
                {
                    // A MaxValue of 0 means there is no upper limit. MinValue defaults to 0, so
                    // "-1" throws here unless MinValue has been set lower.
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
            }
            // Also reached for an empty string when EmptyStringIsZero is false.
            throw new Exception("Cannot parse double value");
        }
        #endregion//Override methods
    }
}
