/*
 * A shared, cancellable server task that holds a dynamic group id and nested tasks of its own
 * type. Update copies both from another instance inside BeginUpdate and EndUpdate. The binary form
 * appends them after the base fields, so the factory's type tag rebuilds this class.
 */
using System.IO;
using BelneLin.Common;
using BelneLin.Objects;

namespace CylaVan.Objects.ServerTask.Tasks
{
	public class ServerTaskDynamicRegrouping : ServerTaskInfo
	{
		public ServerTaskDynamicRegrouping()
		{
			AllowCancel = true;
			IsShared = true;
		}

		public override ServerTaskTypes TaskType
		{
			get { return ServerTaskTypes.DynamicRegrouping; }
		}

		public int DynamicGroupId { get; set; }

		public SyncList<ServerTaskDynamicRegrouping> SubTasks { get; } = new SyncList<ServerTaskDynamicRegrouping>();

		public override void Update(IObjectBase<System.Guid> obj)
		{
			if (obj is ServerTaskDynamicRegrouping taskDynamic)
			{
				BeginUpdate();
				try
				{
					base.Update(taskDynamic);
					DynamicGroupId = taskDynamic.DynamicGroupId;
					// Clear followed by AddRange replaces the sub-tasks instead of merging them.
					SubTasks.Clear();
					SubTasks.AddRange(taskDynamic.SubTasks);
				}
				finally
				{
					EndUpdate();
				}
			}
			else
			{
				base.Update(obj);
            }
		}

		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			writer.Write(DynamicGroupId);
			// The count is written as a ushort and read back with ReadUInt16. Sub-tasks carry no
			// type tag because Deserialize always builds this class for them.
			writer.Write((ushort)SubTasks.Count);
			foreach (var task in SubTasks)
			{
				task.Serialize(writer);
			}
		}

		public override void Deserialize(IObjectFactory deserializer, BinaryReader reader)
		{
			base.Deserialize(deserializer, reader);
			DynamicGroupId = reader.ReadInt32();
			SubTasks.Clear();
			int count = reader.ReadUInt16();
			for (int i = 0; i < count; i++)
			{
				ServerTaskDynamicRegrouping task = new ServerTaskDynamicRegrouping();
				task.Deserialize(deserializer, reader);
				SubTasks.Add(task);
			}
		}
	}
}
