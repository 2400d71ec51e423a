/*
 * Reports a duplicate value by formatting the localized unique-value message with the given
 * display name.
 */
using System;
using CylaVan.Objects.Properties;

namespace CylaVan.Objects.Exceptions {
    public class UniqueValueException : Exception
    {
        public UniqueValueException(string displayName) : base(string.Format(Resources.Exception_UniqueValue, displayName))
        {
        }
    }
}
