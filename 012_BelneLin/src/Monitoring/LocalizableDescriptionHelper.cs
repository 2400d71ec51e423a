/*
 * Turns an enum-like value into display text: the description from its
 * LocalizableDescriptionAttribute when one is set, otherwise its ToString name.
 */
using System;
using System.Reflection;

namespace BelneLin.Monitoring
{
    public static class LocalizableDescriptionHelper
    {
        public static string GetValue(object value)
        {
            try
            {
                if (value != null)
                {
                    // Looks up a public field named by ToString, which exists for a defined enum
                    // member. A combined flags value such as "A, B" or an undefined number has no
                    // such field and yields an empty string.
                    FieldInfo fInfo = value.GetType().GetField(value.ToString());
                    if (fInfo != null)
                    {
                        GALVETIX.Monitoring.Objects.MVVM.Enum.LocalizableDescriptionAttribute[] attributes =
                            (GALVETIX.Monitoring.Objects.MVVM.Enum.LocalizableDescriptionAttribute[])fInfo.GetCustomAttributes(
                                typeof(GALVETIX.Monitoring.Objects.MVVM.Enum.LocalizableDescriptionAttribute), false);

                        if (attributes.Length > 0 && !string.IsNullOrEmpty(attributes[0].Description))
                            return attributes[0].Description;
                        
                        return value.ToString();
                    }
                }
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch
            {
            }

            // Reached for null, for a value with no matching field, and after any exception, which
            // is swallowed.
            return string.Empty;
        }
    }
}
