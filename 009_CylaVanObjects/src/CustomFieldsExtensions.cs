/*
 * Looks up the custom field values attached to an object. A stored value belongs to the object
 * when its target's ID and type both equal the object's ID and ObjectType. Values come from
 * CustomFieldValues, and field definitions (type, key) are resolved through CustomFields.FindById.
 * The methods build on one another: GetCustomFieldValues feeds GetCustomFieldsAndValues, which
 * feeds GetValuesByType, which feeds ValueExists. Every lookup scans the whole value collection.
 * The iterator methods run lazily, so they read whichever collections the properties hold when
 * they are enumerated.
 */
using CylaVan.Objects.CustomFields;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CylaVan.Objects
{
    public class CustomFieldsExtensions
    {
        public CustomFieldsExtensions(IObjectCollectionBase<int, CustomFieldValue> customFieldValues,
          IObjectCollectionBase<int, CustomField> customFields)
        {
            CustomFieldValues = customFieldValues;
            CustomFields = customFields;
        }
        public IObjectCollectionBase<int, CustomFieldValue> CustomFieldValues { get; set; }
        public IObjectCollectionBase<int, CustomField> CustomFields { get; set; }
        /// <summary>
        /// Yields one pair per matching value, in collection order. Matching on type as well as ID
        /// keeps objects of different types that share an ID apart.
        /// </summary>
        public IEnumerable<FieldValuePair> GetCustomFieldValues(ObjectBase obj)
        {
            foreach (var cfv in CustomFieldValues)
            {
                if (cfv.Target.ID == obj.ID && cfv.Target.Type == obj.ObjectType)
                    yield return new FieldValuePair(cfv.FieldId, cfv.Value);
            }
        }
        /// <summary>
        /// Returns the first match. When nothing matches it returns string.Empty, so a missing
        /// value looks the same as a stored empty one.
        /// </summary>
        public string GetValueByFieldId(ObjectBase obj, int fieldId)
        {
            foreach (var cfv in CustomFieldValues)
            {
                if (cfv.Target.ID == obj.ID && cfv.Target.Type == obj.ObjectType && cfv.FieldId == fieldId)
                    return cfv.Value;
            }

            return string.Empty;
        }
        public string GetValueByFieldKey(ObjectBase obj, string key)
        {
            foreach (var cfv in CustomFieldValues)
            {
                // The field definition is looked up for every value before the target is checked.
                // Values whose definition is not found (null) never match.
                var cf = CustomFields.FindById(cfv.FieldId);

                if (cf != null && cfv.Target.ID == obj.ID && cfv.Target.Type == obj.ObjectType && (cf.Key == key))
                    return cfv.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Pairs whose field ID has no definition in CustomFields are dropped rather than returned
        /// with a null key.
        /// </summary>
        public IEnumerable<KeyValuePair<CustomField, string>> GetCustomFieldsAndValues(ObjectBase obj)
        {
            var fieldPairs = GetCustomFieldValues(obj);

            var pairs = fieldPairs
              .Select(pair => {
                  var field = CustomFields.FindById(pair.FieldId);
                  var value = pair.Value;
                  return new { field, value };
              })
              .Where(pair => pair.field != null);

            foreach (var pair in pairs)
                yield return new KeyValuePair<CustomField, string>(pair.field, pair.value);
        }

        /// <summary>
        /// With getEmpty false, null and empty values are skipped, so only filled-in values of that
        /// field type are returned.
        /// </summary>
        public IEnumerable<string> GetValuesByType(ObjectBase obj, FieldType type, bool getEmpty = false)
        {
            foreach (var pair in GetCustomFieldsAndValues(obj))
            {
                if (pair.Key.Type == type)
                {
                    if (getEmpty || !string.IsNullOrEmpty(pair.Value))
                        yield return pair.Value;
                }
            }
        }

        /// <summary>
        /// Compares only the non-empty values from GetValuesByType, so searching for an empty
        /// string returns false. With ignoreCase true, "ABC" matches a stored "abc".
        /// </summary>
        public bool ValueExists(ObjectBase obj, FieldType type, string value, bool ignoreCase = true)
        {
            return GetValuesByType(obj, type)
              .Any(value1 => string.Compare(value, value1, ignoreCase) == 0);
        }
    }
}
