/*
 * Represents a logical group with parent, image and external identifiers, a set of member objects,
 * and binary and database serialization. The member set is an EventHashSet whose add and remove
 * callbacks forward to the owning collection's OnGroupObjectAdded and OnGroupObjectRemoved. That
 * way any change to GroupObjects keeps the collection's reverse index and events current. Update
 * applies a source group's members as a diff through the same set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data.Common;
using System.Data.SqlClient;
using BelneLin.Database;
using BelneLin.Common;
using GALVETIX.Lock;
using CylaVan.Objects;
using CylaVan.Objects.Users;

namespace CylaVan.Objects.LogicalGroups
{
	public class LogicalGroup : ObjectBase
	{
		private int m_parentId;
		private int m_imageId = -1;
		private string m_externId = string.Empty;



		public LogicalGroup()
		{
			// Every constructor chains here, so GroupObjects always exists and carries the
			// callbacks.
			GroupObjects = new BelneLin.Common.EventHashSet<GroupObject>(OnGroupObjectAdded, OnGroupObjectRemoved);
		}

		public LogicalGroup(BinaryReader reader)
			: this()
		{
			Deserialize(reader);
		}

		public LogicalGroup(int id)
			: this()
		{
			ID = id;
		}

		public LogicalGroup(int id, int parentId)
			: this()
		{
			ID = id;
			m_parentId = parentId;
		}

		public LogicalGroup(int id, int parentId, int imageId)
			: this(id, parentId)
		{
			m_imageId = imageId;
		}

		public LogicalGroup(DbDataReader reader)
			: this()
		{
			Deserialize(reader);
		}

		public int ParentID
		{
			get { return m_parentId; }
			set { m_parentId = value; }
		}

		public int ImageID
		{
			get { return m_imageId; }
			set { m_imageId = value; }
		}

		public string ExternId
		{
			get { return m_externId; }
			set { m_externId = value; }
		}

		public ISet<GroupObject> GroupObjects { get; }

		/// <summary>
		/// The cast matches only a collection whose element type is exactly LogicalGroup, such as
		/// LogicalGroupCollection. Otherwise, or when there is no collection, the change is not
		/// forwarded.
		/// </summary>
		private void OnGroupObjectAdded(GroupObject groupObject)
		{
			(Collection as AbstractLogicalGroupCollection<LogicalGroup>)?.OnGroupObjectAdded(groupObject, this);
		}

		private void OnGroupObjectRemoved(GroupObject groupObject)
		{
			(Collection as AbstractLogicalGroupCollection<LogicalGroup>)?.OnGroupObjectRemoved(groupObject, this);
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.LogicGroup; }
		}

		public override string ToString()
		{
			return Name;
		}

		public override void Update(IObjectBase<int> source)
		{
			HashSet<GroupObject> newGroupObjects;
			if (source is LogicalGroup logicGroup) {
				newGroupObjects = new HashSet<GroupObject>(logicGroup.GroupObjects);
			}
			else {
				throw new InvalidCastException();
			}

			// Only the difference goes through GroupObjects, so callbacks fire just for real
			// changes. With old {A, B} and new {B, C}, the code adds C, removes A and leaves B
			// alone.
			if (GroupObjects.Count != newGroupObjects.Count || !GroupObjects.All(g => newGroupObjects.Contains(g))) {
				// The snapshot is needed because the additions change GroupObjects before the
				// removal pass computes what to drop.
				var oldGroupObjects = new HashSet<GroupObject>(GroupObjects);

				foreach (var added in newGroupObjects.Except(oldGroupObjects)) {
					GroupObjects.Add(added);
				}

				foreach (var removed in oldGroupObjects.Except(newGroupObjects)) {
					GroupObjects.Remove(removed);
				}
			}

			base.Update(source);
		}

		public bool Contains(ObjectBase obj)
		{
			if (obj == null) {
				return false;
			}

			ObjectType objectType = obj.ObjectType;
			int id = obj.ID;

			// Uses the same role substitution as the collection's GetLogicalGroups: a positive
			// RoleAccessId replaces the id, and a negative one means no membership.
			if (obj is UserInfo user && user.DispatcherType != DispatcherType.Role) {
				if (user.RoleAccessId > 0) {
					id = user.RoleAccessId;
				}
				else if (user.RoleAccessId < 0) {
					return false;
				}
			}

			return GroupObjects.Contains(new GroupObject(id, objectType));
		}

		public bool Contains(ObjectType objType, int objId)
		{
			return GroupObjects.Contains(new GroupObject(objId, objType));
		}

		#region Serialization
		protected override void serializeParameters(BinaryWriter writer)
		{
			writer.Write(m_parentId);
			writer.Write(m_imageId);
			writer.Write(m_externId);
			// This field order must match deserializeParameters, with the member count written
			// before the members.
			writer.Write(GroupObjects.Count);
			foreach (GroupObject item in GroupObjects)
			{
				item.Serialize(writer);
			}
		}

		protected override void deserializeParameters(BinaryReader reader)
		{
			m_parentId = reader.ReadInt32();
			m_imageId = reader.ReadInt32();
			m_externId = reader.ReadString();
			// The set is cleared first so the stream's members replace the current ones instead of
			// merging with them.
			GroupObjects.Clear();
			int c = reader.ReadInt32();
			for (int i = 0; i < c; i++)
			{
				GroupObjects.Add(new GroupObject(reader));
			}
		}

		/// <summary>
		/// Writes only the group's own columns, under LockManager's lock on this object; members
		/// are not included.
		/// </summary>
		public void Serialize(TrboCommand cmd)
		{
			using (LockManager.Lock(this)) {
				cmd.RemoveParameters();
				cmd.AddParameter("id", ID);
				cmd.AddParameter("name", Name);
				cmd.AddParameter("description", Description);
				cmd.AddParameter("parent_id", m_parentId);
				cmd.AddParameter("image_id", m_imageId);
				cmd.AddParameter("extern_id", m_externId);
			}
		}

		public void Deserialize(DbDataReader reader)
		{
			using (LockManager.Lock(this)) {
				ID = reader.GetInt32(reader.GetOrdinal("id"));
				Name = reader.GetString(reader.GetOrdinal("name"));
				Description = reader.GetString(reader.GetOrdinal("description"));
				m_parentId = reader.GetInt32(reader.GetOrdinal("parent_id"));
				m_imageId = reader.GetInt32(reader.GetOrdinal("image_id"));
				// extern_id is read through ToString, so a DBNull value becomes an empty string
				// instead of throwing as GetString would.
				m_externId = reader["extern_id"].ToString();
			}
		}
		#endregion
	}
}
