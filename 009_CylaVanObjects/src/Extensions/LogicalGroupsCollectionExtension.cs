/*
 * Answers membership questions over a collection of logical groups, where each group points to its
 * parent through ParentID and a ParentID of 0 ends the upward walk.
 */
using CylaVan.Objects.LogicalGroups;

namespace CylaVan.Objects.Extensions
{
    public static class LogicalGroupsCollectionExtension
    {
        /// <summary>
        /// Returns true when some group in the collection contains obj and is either the given
        /// group itself or one of its descendants.
        /// </summary>
        public static bool TestObjectInLogicalGroup<T>(this ObjectCollectionBase<T> collection, LogicalGroup group, ObjectBase obj)
            where T : LogicalGroup
        {
            foreach (T extentGroup in collection)
            {
                if (extentGroup.Contains(obj))
                {
                    if (extentGroup.ID == group.ID)
                        return true;
                    // если группа является дочерней
                    if (collection.TestIsSubGroup(group, extentGroup))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks up from childGroup through ParentID, looking each parent up by ID. For example,
        /// with 7 under 3 under 1, asking whether 7 is under 1 checks parent 3, moves to group 3,
        /// finds parent 1 and returns true. A group is not its own subgroup, and a parent ID
        /// missing from the collection ends the walk with false.
        /// </summary>
        public static bool TestIsSubGroup<T>(this ObjectCollectionBase<T> collection, LogicalGroup rootGroup, LogicalGroup childGroup)
            where T : LogicalGroup
        {
            while (childGroup.ParentID != 0)
            {
                if (childGroup.ParentID == rootGroup.ID)
                    return true;

                childGroup = (LogicalGroup)collection.FindById(childGroup.ParentID);
                if (childGroup == null)
                    break;
            }

            return false;
        }
    }
}
