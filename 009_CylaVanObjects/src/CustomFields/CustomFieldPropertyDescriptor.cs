/*
 * Exposes one custom field as a read-only string property through System.ComponentModel, so a
 * component-model consumer can read that field's value off any ObjectBase by field id.
 */
using System;
using System.ComponentModel;
using System.Resources;
using CylaVan.Objects.ImportExport.Attributes;
using CylaVan.Objects.Properties;
using GALVETIX.Time;

namespace CylaVan.Objects.CustomFields
{
    public class CustomFieldPropertyDescriptor : PropertyDescriptor
    {
        public int FieldId { get; }

        /// <summary>
        /// The descriptor name is also given to StringImportExportAttribute, so the property
        /// carries that attribute under the same name.
        /// </summary>
        public CustomFieldPropertyDescriptor(string name, int fieldId)
			: base(name, new Attribute[] { new StringImportExportAttribute(name) })
        {
            FieldId = fieldId;
        }

        public override bool CanResetValue(object component)
        {
	        return false;
        }

        public override object GetValue(object component)
        {
            // GetValue scans the object's CustomFieldValues for the first entry with this FieldId
            // and returns its value. A component that is not an ObjectBase, or has no matching
            // entry, yields an empty string.
            var obj = component as ObjectBase;
            if (obj != null)
            {
                foreach (var customField in obj.CustomFieldValues)
                {
                    if (customField.FieldId == FieldId)
                        return customField.Value;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// ResetValue and SetValue do nothing, in line with IsReadOnly returning true.
        /// </summary>
        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
	        return false;
        }

        public override Type ComponentType => typeof(ObjectBase);
        public override bool IsReadOnly => true;
        public override Type PropertyType => typeof(string);
    }
}
