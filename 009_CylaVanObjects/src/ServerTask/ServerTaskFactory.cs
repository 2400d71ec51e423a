using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.ServerTask
{
	public static class ServerTaskFactory
	{
		/// <summary>
		/// Выполняется сериализация объекта в поток
		/// </summary>
		/// <param name="writer">сериализатор в поток</param>
		/// <param name="task">объект называемый в фабрике через функцию Create</param>
		public static void Serialize(BinaryWriter writer, ServerTaskInfo task)
		{
			// A null task is written as the None type alone and Deserialize turns it back into
			// null.
			if (task == null)
			{
				writer.Write((ushort)ServerTaskTypes.None);
				return;
			}

			// The type tag must precede the body so Deserialize can call Create for the right
			// class.
			writer.Write((ushort)task.TaskType);
			task.Serialize(writer);
		}

		/// <summary>
		/// Создает объект из потока с возможностью выполнить дополнительную десериализацию через IObjectFactory. 
		/// Используется для элементов в ObjectList
		/// </summary>
		/// <param name="deserializer">Фабрика для создания и десериализации дочерних объектов</param>
		/// <param name="reader">десериализатор потока</param>
		/// <returns></returns>
		public static ServerTaskInfo Deserialize(IObjectFactory deserializer, BinaryReader reader)
		{
			ServerTaskTypes taskType = (ServerTaskTypes)reader.ReadUInt16();
			if (taskType == ServerTaskTypes.None)
			{
				return null;
			}
			var task = Create(taskType);
			task.Deserialize(deserializer, reader);
			return task;
		}

		/// <summary>
		/// Создает новый объект по заданному типу
		/// </summary>
		/// <param name="taskType"></param>
		/// <returns></returns>
		public static ServerTaskInfo Create(ServerTaskTypes taskType)
		{
			switch (taskType)
			{
				case ServerTaskTypes.TextMessage:
					return new Tasks.ServerTaskTextMessage();
				case ServerTaskTypes.DynamicRegrouping:
					return new Tasks.ServerTaskDynamicRegrouping();
				// Unknown types fall back to the base class, which reads only the base fields of
				// the stream.
				default:
					return new ServerTaskInfo();
			}
		}
	}
}
