/*
 * Builds display strings from enums and from lists of object ids, using a caller-supplied
 * localizer or the shared text resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CylaVan.Objects.Properties;
using BelneLin.Helpers;

namespace CylaVan.Objects.Common
{
    public static class ObjectStringConverter
    {
        public static string GetFlaggedEnumString<T>(T value, Func<T, string> localize)
            where T : Enum
        {
            StringBuilderWrapper infoString = new StringBuilderWrapper(", ");

            // Every defined member whose bits are all set in value is included; a member equal to
            // zero always passes HasFlag, so it is listed as well.
            foreach (T mode in Enum.GetValues(value.GetType()))
            {
                if (value.HasFlag(mode))
                {
                    infoString.Append(localize(mode));
                }
            }

            return infoString.ToString();
        }

        public static string GetEnumString<T>(IList<T> values, Func<T, string> localize)
            where T : Enum
        {
            return values.Select(localize).AggregateToString(", ");
        }

        public static string GetObjectsString<T>(IList<int> objects, ObjectCollectionBase<T> collection, bool zeroMeansAll = true, uint maxCount = 1)
            where T : ObjectBase
        {
            // An empty list stands for all objects only when zeroMeansAll is set.
            if (zeroMeansAll && objects.Count == 0)
            {
                return Resources.Text_All;
            }

            StringBuilderWrapper infoString = new StringBuilderWrapper();

            int currentCount = 0;
            string postfix = string.Empty;

            // Ids not found in the collection are skipped and do not count toward maxCount.
            foreach (int objectId in objects)
            {
                ObjectBase obj = collection.FindById(objectId);
                if (obj != null)
                {
                    infoString.Append(obj.ToString());

                    // Example: ids [1,2,3], maxCount 1, id 1 found: the loop stops and the suffix
                    // reports 2 more. With maxCount 0 the pre-incremented count never equals it,
                    // so no limit applies.
                    if (++currentCount == maxCount && currentCount < objects.Count)
                    {
                        postfix = " " + string.Format(Resources.Text_MoreItemsTemplate, objects.Count - currentCount);
                        break;
                    }
                }
            }

            return infoString + postfix;
        }
    }
}
