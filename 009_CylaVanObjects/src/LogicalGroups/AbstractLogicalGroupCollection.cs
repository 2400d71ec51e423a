/*
 * Keeps logical groups together with a reverse index, m_dict, that maps each member object to the
 * groups holding it. LoadGroups fills the collection from two stored procedures. Group insertion,
 * replacement and removal, and member changes a group forwards through its callbacks, all pass
 * through OnGroupObjectAdded or OnGroupObjectRemoved, which update the index and raise
 * GroupObjectChanged. Queries hold the collection's read lock and lock a member set while reading
 * it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using CylaVan.Objects.Users;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Helpers;

namespace CylaVan.Objects.LogicalGroups
{
	public abstract class AbstractLogicalGroupCollection<T> : ObjectCollectionBase<T>
		where T : LogicalGroup
	{
		/// <summary>
		/// Reverse index from member to containing groups. Only ClearItems deletes entries;
		/// removing a member's last group leaves an empty set, so a lookup has to check the count
		/// as well as presence.
		/// </summary>
		private ConcurrentDictionary<GroupObject, HashSet<LogicalGroup>> m_dict = new ConcurrentDictionary<GroupObject, HashSet<LogicalGroup>>();

		protected AbstractLogicalGroupCollection()
		{

		}

		/// <summary>
		/// Reads groups from sp_GetLogicGroups and runs sp_GetLogicGroupsObjects once per group
		/// while the outer reader is still open. Members are filled in before Add, and InsertItem
		/// then indexes all of them, so the index matches the loaded data.
		/// </summary>
		public void LoadGroups(TrboCommand cmd, TrboCommand cmdObjects)
		{
			BeginMuchChanges();
			try {
				Clear();
				BeginWrite();
				this.BeginMuchChanges();
				try {
					cmd.CommandText = "sp_GetLogicGroups";
					DbDataReader reader = cmd.ExecuteReader();
					try {
						while (reader.Read()) {
							LogicalGroup ns = new LogicalGroup(reader);
							cmdObjects.CommandText = "sp_GetLogicGroupsObjects";
							cmdObjects.RemoveParameters();
							cmdObjects.AddParameter("@group_id", SqlDbType.Int, ns.ID);
							DbDataReader reader2 = cmdObjects.ExecuteReader();
							try {
								while (reader2.Read()) {
									ns.GroupObjects.Add(new GroupObject(Convert.ToInt32(reader2["object_id"]),
										(ObjectType)Convert.ToInt32(reader2["object_type"])));
								}
							}
							finally {
								cmdObjects.CloseReader();
							}
							Add((T)ns);
						}
					}
					finally {
						cmd.CloseReader();
					}
				}
				finally {
					EndMuchChanges();
					EndWrite();
				}
			}
			finally {
				EndMuchChanges();
			}
		}

		public bool ExistsInAnyGroup(ObjectBase obj)
		{
			BeginRead();
			try {
				GroupObject objectBase = new GroupObject(obj.ID, obj.ObjectType);
				// An empty set here means the object was a member once but has been removed from
				// every group.
				return m_dict.TryGetValue(objectBase, out HashSet<LogicalGroup> ids) && ids.Count > 0;
			} finally {
				EndRead();
			}
		}

		public List<int> GetGroupObjects(int logicalGroupId, ObjectType targetType)
		{
			BeginRead();
			try {
				T group = FindById(logicalGroupId);
				return group == null
					? new List<int>()
					: group.GroupObjects.Where(o => o.TargetType == targetType).Select(o => o.ID).ToList();
			}
			finally {
				EndRead();
			}
		}

		/// <summary>
		/// Answers from the reverse index, whereas the overload taking an id looks in the group's
		/// own member set.
		/// </summary>
		public bool ExistsInGroup(ObjectBase obj, LogicalGroup logicalGroup)
		{
			BeginRead();
			try {
				var g = new GroupObject(obj.ID, obj.ObjectType);
				if (!m_dict.TryGetValue(g, out HashSet<LogicalGroup> ids))
					return false;
				lock (ids)
					return ids.Contains(logicalGroup);
			}
			finally {
				EndRead();
			}
		}

		public bool ExistsInGroup(ObjectBase obj, int logicalGroupId)
		{
			BeginRead();
			try {
				var group = FindById(logicalGroupId);

				if (group == null) {
					return false;
				}

				GroupObject objectBase = new GroupObject(obj.ID, obj.ObjectType);
				return group.GroupObjects.Contains(objectBase);
			}
			finally {
				EndRead();
			}
		}

		public List<LogicalGroup> GetLogicalGroups(ObjectBase obj, bool asDefined = false)
		{
			BeginRead();
			try {
				List<LogicalGroup> ret = new List<LogicalGroup>();
				
				var type = obj.ObjectType;
				var id = obj.ID;

				// Unless asDefined is set, a non-role user is looked up under its role. For user
				// 15 with RoleAccessId 4, the lookup is GroupObject(4, user's type); a negative
				// RoleAccessId yields no groups, and 0 keeps the user's own id.
				if (!asDefined && obj is UserInfo user && user.DispatcherType != DispatcherType.Role) {
					if (user.RoleAccessId > 0) {
						id = user.RoleAccessId;
					}
					else if (user.RoleAccessId < 0) {
						return ret;
					}
				}

				GroupObject objectBase = new GroupObject(id, type);
				m_dict.TryGetValue(objectBase, out HashSet<LogicalGroup> ids);

				if (ids != null)
				{
					// The copy is made under the set's lock, so later index changes do not alter
					// the returned list.
					lock (ids)
						ret.AddRange(ids);
				}

				return ret;
			}
			finally {
				EndRead();
			}
		}

		public string GetLogicalGroupsText(ObjectBase obj)
		{
			BeginRead();
			try {
				StringBuilderWrapper sb = new StringBuilderWrapper();
				// asDefined stays false here, so a user shows its role's groups.
				List<LogicalGroup> groups = GetLogicalGroups(obj);
				groups.Sort((x, y) => StringLogicalComparer.Compare(x.Name, y.Name));
				groups.ForEach(g => sb.Append(g.Name));
				return sb.ToString();
			}
			finally {
				EndRead();
			}
		}

		public List<int> GetLogicalGroupIds(ObjectBase obj, bool asDefined = false)
		{
			List<int> ret = new List<int>();
			foreach (LogicalGroup item in GetLogicalGroups(obj, asDefined)) {
				ret.Add(item.ID);
			}
			return ret;
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			// Clearing the index raises no GroupObjectChanged events, unlike removing groups one
			// by one.
			m_dict.Clear();
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			foreach (GroupObject id in item.GroupObjects)
			{
				OnGroupObjectAdded(id, item);
			}
		}

		protected override void RemoveItem(int index)
		{
			// Members are unindexed while this[index] still refers to the group, before the base
			// removal; each member raises a Delete event.
			LogicalGroup g = (LogicalGroup)this[index];
			foreach (GroupObject id in g.GroupObjects)
			{
				OnGroupObjectRemoved(id, g);
			}
			base.RemoveItem(index);
		}

		protected override void SetItem(int index, T item)
		{
			// The old group's members are unindexed first and the new group's indexed afterwards,
			// so a member shared by both ends up pointing to the new group.
			LogicalGroup g = (LogicalGroup)this[index];
			foreach (GroupObject id in g.GroupObjects)
			{
				OnGroupObjectRemoved(id, g);
			}
			base.SetItem(index, item);
			foreach (GroupObject id in item.GroupObjects)
			{
				OnGroupObjectAdded(id, item);
			}
		}

		internal void OnGroupObjectAdded(GroupObject obj, LogicalGroup logicalGroup)
		{
			// The shared HashSet is changed inside the update delegate, which ConcurrentDictionary
			// does not lock, so every access to the set takes a lock on it.
			m_dict.AddOrUpdate(
				obj,
				(o) => new HashSet<LogicalGroup> { logicalGroup },
				(o, set) =>
				{
					lock (set)
						set.Add(logicalGroup);
					return set;
				});

			OnGroupObjectChanged(new GroupObjectChangedEventArgs(logicalGroup, obj, ChangeAction.Create));
		}

		internal void OnGroupObjectRemoved(GroupObject obj, LogicalGroup logicalGroup)
		{
			// Removing a member that has no entry still stores an empty set under it.
			m_dict.AddOrUpdate(
				obj,
				(o) => new HashSet<LogicalGroup>(),
				(o, set) =>
				{
					lock (set)
						set.Remove(logicalGroup);
					return set;
				});

			OnGroupObjectChanged(new GroupObjectChangedEventArgs(logicalGroup, obj, ChangeAction.Delete));
		}

		EventHandler<GroupObjectChangedEventArgs> e_groupObjectChanged;

		protected virtual void OnGroupObjectChanged(GroupObjectChangedEventArgs e)
		{
			BelneLin.Common.ActivatorHelper.RaiseEvent(e_groupObjectChanged, this, e);
		}

		public event EventHandler<GroupObjectChangedEventArgs> GroupObjectChanged
		{
			add { e_groupObjectChanged = (EventHandler<GroupObjectChangedEventArgs>)Delegate.Combine(e_groupObjectChanged, value); }
			remove { e_groupObjectChanged = (EventHandler<GroupObjectChangedEventArgs>)Delegate.Remove(e_groupObjectChanged, value); }
		}
	}
}
