/*
 * Looks up the custom field values stored in the collection by the object they belong to. Each
 * entry matches only when both its target id and its object type equal those of the given
 * ObjectBase. GetValues streams every pair for an object, GetValue returns one field's value, and
 * GetDifferences compares a new set of pairs against what is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVETIX.Lock;
using BelneLin.Helpers;

namespace CylaVan.Objects.CustomFields
{
    public class CustomFieldValueCollection : ObjectCollectionBase<CustomFieldValue>
    {
        /// <summary>
        /// Because this is an iterator, the null check and the lock run only when enumeration
        /// starts. The lock scope stays open until enumeration finishes or the enumerator is
        /// disposed.
        /// </summary>
        public IEnumerable<FieldValuePair> GetValues(ObjectBase obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            using (LockManager.Lock(this))
            {
                foreach (CustomFieldValue customFieldValue in this)
                {
                    if (customFieldValue.Target.ID == obj.ID &&
                        customFieldValue.Target.Type == obj.ObjectType)
                    {
                        yield return new FieldValuePair(customFieldValue.FieldId, customFieldValue.Value);
                    }
                }
            }     
        }

        public string GetValue(ObjectBase obj, int fieldId)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            using (LockManager.Lock(this))
            {
                foreach (CustomFieldValue customFieldValue in this)
                {
                    if (customFieldValue.FieldId == fieldId && 
                        customFieldValue.Target.ID == obj.ID &&
                        customFieldValue.Target.Type == obj.ObjectType)
                    {
                        return customFieldValue.Value;
                    }
                }
            }

            // No match, including an empty collection, returns an empty string rather than null.
            return string.Empty;
        }

        public List<FieldValuePair> GetDifferences(ObjectBase obj, IEnumerable<FieldValuePair> newValues)
        {
	        using (LockManager.Lock(this))
	        {
				var comparer = FieldValuePair.FieldValuePairFullEquatable.Instance;
				// ToList snapshots the stored pairs so the checks below iterate a list instead of
				// re-running the lookup.
				var oldValues = GetValues(obj).ToList();
				// The full comparer matches on both field id and value. After Difference,
				// RemoveAll drops any pair identical to a stored one. For example, stored
				// {1:"a",2:"b"} and new {1:"a",2:"c"} leave at most 2:"c".
				var difference = newValues.Difference(oldValues, comparer).ToList();
				difference.RemoveAll(d => oldValues.Exists(s => comparer.Equals(d, s)));

				return difference;
	        }
        }
    }
}
