/*
 * Shows a collection of ObjectBase items as one comma-joined string via AggregateToString; a value
 * of any other type makes the cast throw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using BelneLin.Helpers;

namespace CylaVan.Objects.Converters
{
    public class ObjectBaseCollectionAggregateConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return ((IEnumerable<ObjectBase>)value).AggregateToString(',');
        }
    }
}
