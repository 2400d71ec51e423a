using System;
using System.IO;
using BelneLin.Common;
using BelneLin.Objects;

namespace CylaVan.Objects.SheduledTasks
{
	/// <summary>
	/// Scheduled task wrapping one command with an active flag.
	/// </summary>
	public class TaskInfo : ObjectBase
	{
		#region Private Fields
		private CommandInfo m_command;
		private bool m_active = true;
		/// <summary>
		/// A fresh id is generated per instance and is not part of the binary form, so a
		/// deserialized or cloned task gets a new one.
		/// </summary>
		private Guid m_taskId = Guid.NewGuid();
		#endregion //Private Fields

		#region CTOR
		/// <summary>
		/// Инициирует объект TaskInfo
		/// </summary>
		public TaskInfo() { }

		/// <summary>
		/// Инициирует объект TaskInfo с инициализацией данных из потока
		/// </summary>
		/// <param name="reader">десериализатор потока</param>
		public TaskInfo(BinaryReader reader)
		{
			Deserialize(reader);
		}
		#endregion //CTOR

		#region Public
		/// <summary>
		/// Возвращает  ObjectType объекта
		/// </summary>
		public override ObjectType ObjectType
		{
			get { return ObjectType.Unknown; }
		}

		/// <summary>
		/// Запущена ли задача на выполнение
		/// </summary>
		public bool Active
		{
			get { return m_active; }
			set { m_active = value; }
		}

		public Guid TaskId
		{
			get { return m_taskId; }
			protected set { m_taskId = value; }
		}

		/// <summary>
		/// Комманда которую выполняет задача
		/// </summary>
		public virtual CommandInfo Command
		{
			get { return m_command; }
			set { m_command = value; }
		}

		/// <summary>
		/// Клонировать объект задачи
		/// </summary>
		/// <returns></returns>
		public TaskInfo Clone()
		{
			// Clones by a binary round trip, so only serialized state is copied.
			MemoryStream ms = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(ms);
			this.Serialize(writer);
			writer.Flush();
			ms.Seek(0, SeekOrigin.Begin);
			return new TaskInfo(new BinaryReader(ms));
		}
		#endregion //Public

		#region Serialization
		/// <summary>
		/// Сериализует объект задачи в поток
		/// </summary>
		/// <param name="writer">сериализатор в поток</param>
		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			writer.Write(m_active);
			// The factory writes the command type ahead of the command data so Deserialize can
			// rebuild the right class.
			CommandFactory.Serialize(writer, m_command);
		}
		/// <summary>
		/// Десереализует объект задачи из потока
		/// </summary>
		/// <param name="reader">десериализатор из потока</param>
		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			this.m_active = reader.ReadBoolean();
			m_command = CommandFactory.Deserialize(this, reader);
		}
		#endregion //Serialization
	}
}
