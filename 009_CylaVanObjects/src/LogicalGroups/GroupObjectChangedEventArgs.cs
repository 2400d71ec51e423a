/*
 * Event data for a change to a GroupObject, which also names the LogicalGroup where the change
 * happened.
 */
using BelneLin.Common;

namespace CylaVan.Objects.LogicalGroups
{
    public class GroupObjectChangedEventArgs : BindableCollectionEventArgs2<GroupObject>
    {
        public GroupObjectChangedEventArgs(LogicalGroup group, GroupObject obj, ChangeAction action) : base(obj, action)
        {
            this.Group = group;
        }

        public LogicalGroup Group { get; }
    }
}
