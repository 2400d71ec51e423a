using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Commands.Workflow;
using CylaVan.Objects.Serialization;
using BelneLin.Common;
using BelneLin.Objects;
using GALVETIX.Time;

namespace CylaVan.Objects.ServerTask
{
	/// <summary>
	/// Server-side task with monitoring clients, progress, cancellation state and an optional
	/// result.
	/// </summary>
	public class ServerTaskInfo : ObjectBaseGuid
	{
		#region CTOR
		/// <summary>
		/// Создает новый объект
		/// </summary>
		public ServerTaskInfo()
		{
			ID = Guid.NewGuid();
		}
		#endregion //CTOR

		#region ObjectBase
		/// <summary>
		/// Тип данных
		/// </summary>
		public override ObjectType ObjectType
		{
			get { return ObjectType.ServerTask; }
		}
		#endregion //ObjectBase

		#region ServerTask
		/// <summary>
		/// Клиенты с включенным мониторингом
		/// </summary>
		public List<int> MonitorClients { get; set; } = new List<int>();
		/// <summary>
		/// Создатель задачи
		/// </summary>
		public ContactInfo Creator { get; set; } = new ContactInfo(ContactTypes.Unknown, 0, string.Empty);
		/// <summary>
		/// Получатель задачи
		/// </summary>
		public ContactInfo Target { get; set; } = new ContactInfo(ContactTypes.Unknown, 0, string.Empty);
		/// <summary>
		/// Время начала выполнения задачи
		/// </summary>
		public DateTimeEx StartTime { get; set; } = DateTimeEx.MinValue;
		/// <summary>
		/// Текстовое описание прогресса выполнения задачи
		/// </summary>
		public string ProgressInfo { get; set; } = string.Empty;
		/// <summary>
		/// Если true то задача уже была запущена ранее и текущая операция подразумевает перезапуск
		/// </summary>
		public bool Started { get; set; } = true;
		#endregion //ServerTask

		#region Properites
		/// <summary>
		/// Тип задачи
		/// </summary>
		public virtual ServerTaskTypes TaskType
		{
			get { return ServerTaskTypes.Unknown; }
		}
		/// <summary>
		/// Задача общего назначения выполняется под контекстом системы
		/// </summary>
		public bool IsShared { get; set; }
		/// <summary>
		/// Задача может быть остановлена и удалена из очереди
		/// </summary>
		public bool AllowCancel { get; set; }
		/// <summary>
		/// Запрос на останов задачи получен
		/// </summary>
		public bool Canceled { get; set; }
		/// <summary>
		/// Id клиента запросившего останов задачи
		/// </summary>
		public int CancelClientId { get; set; }
		/// <summary>
		/// Задача выполнена. Но поле Result еще может не быть заполнено не все клиенты обработали событие на завершение задачи.
		/// </summary>
		public bool Finished { get; set; }
		/// <summary>
		/// Результат выполнения задачи
		/// </summary>
		public CommandResultBase Result { get; set; }
		/// <summary>
		/// Массив доступных пользователю команд запускаемых с панели
		/// </summary>
		public virtual KeyValuePair<Guid, string>[] Actions
		{
			get { return new KeyValuePair<Guid, string>[]{}; }
		}
		#endregion //Properites

		#region Public
		/// <summary>
		/// Добавляет в список мониторинга клиента с заданным id
		/// </summary>
		/// <param name="clientId">Id клиента</param>
		public void AddMonitorClient(int clientId)
		{
			// Id 0 is never added; duplicates are ignored.
			if (clientId == 0)
			{
				return;
			}
			if (!MonitorClients.Contains(clientId))
			{
				MonitorClients.Add(clientId);
			}
		}
		#endregion //Public

		#region Serialization
		/// <summary>
		/// Сериализует объект в поток
		/// </summary>
		/// <param name="writer">сериализатор в поток</param>
		public override void Serialize(BinaryWriter writer)
		{
			// Order of the writes below must match Deserialize(IObjectFactory, BinaryReader)
			// exactly.
			writer.Write(ID.ToByteArray());
			writer.Write(Name);
			writer.Write(MonitorClients?.Count ?? 0);
			if (MonitorClients != null)
			{
				foreach (var clientId in MonitorClients)
				{
					writer.Write(clientId);
				}
			}
			// A flag precedes each contact; on reading a false flag yields an Unknown contact
			// instead of null.
			writer.Write(Creator != null);
			Creator?.Serialize(writer);
			writer.Write(Target != null);
			Target?.Serialize(writer);
			writer.Write(StartTime);
			writer.Write(ProgressInfo ?? string.Empty);
			writer.Write(AllowCancel);
			writer.Write(Canceled);
			writer.Write(CancelClientId);
			writer.Write(Started);
			writer.Write(Finished);

			if (Result != null)
			{
				writer.Write(true);
				Result.Serialize(writer);
			}
			else
			{
				writer.Write(false);
			}
		}
		/// <summary>
		/// Выполняется десериализация объекта в поток. Десериализатор в этом случае должен быть в «полном» объеме, т.е. DataBaseServerProxy
		/// </summary>
		/// <param name="reader">десериализатор из потока</param>
		public override void Deserialize(BinaryReader reader)
		{
			Deserialize(ObjectDeserializer.Instance, reader);
		}

		/// <summary>
		/// Выполняет десериализацию объекта из потока
		/// </summary>
		/// <param name="deserializer">Фабрика для создания и десериализации дочерних объектов</param>
		/// <param name="reader">Поток из которого идет десериализация</param>
		public virtual void Deserialize(IObjectFactory deserializer, BinaryReader reader)
		{
			// IsShared and the task type are not part of this body; the type is handled by
			// ServerTaskFactory.
			ID = new Guid(reader.ReadBytes(16));
			Name = reader.ReadString();
			MonitorClients.Clear();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				MonitorClients.Add(reader.ReadInt32());
			}
			Creator = reader.ReadBoolean() ? new ContactInfo(reader) : new ContactInfo(ContactTypes.Unknown, 0, string.Empty);
			Target = reader.ReadBoolean() ? new ContactInfo(reader) : new ContactInfo(ContactTypes.Unknown, 0, string.Empty);
			StartTime = reader.ReadDateTimeEx(false);
			ProgressInfo = reader.ReadString();
			AllowCancel = reader.ReadBoolean();
			Canceled = reader.ReadBoolean();
			CancelClientId = reader.ReadInt32();
			Started = reader.ReadBoolean();
			Finished = reader.ReadBoolean();
			if (reader.ReadBoolean())
			{
				Result = new CommandResultBase(deserializer, reader);
			}
			else
			{
				Result = null;
			}
		}
		#endregion //Serialization
	}
}
