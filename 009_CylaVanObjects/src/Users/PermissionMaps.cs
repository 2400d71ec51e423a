using System;
using System.IO;
using System.Xml;

namespace CylaVan.Objects.Users
{
	/// <summary>
	/// Стандартая пользовательская карта прав доступа
	/// </summary>
	public class UserPermission : Permission
	{
		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="enabled">Доступ разрешен</param>
		/// <param name="id">GUID</param>
		/// <param name="caption">Название</param>
		public UserPermission(bool enabled, Guid id, string caption)
			: base(enabled, Guid.Empty, id, caption, null)
		{
		}

		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="source">Карта прав для копирования</param>
		protected UserPermission(UserPermission source) : base(source)
		{
		}

		/// <summary>
		/// Создает копию карты прав доступа
		/// </summary>
		/// <returns>Созданная копия</returns>
		public override Permission Clone()
		{
			return new UserPermission(this);
		}
	}

	/// <summary>
	/// Стандартая ролевая карта прав доступа
	/// </summary>
	public class RolePermission : Permission
	{
		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="enabled">Доступ разрешен</param>
		/// <param name="parentId">GUID родителя</param>
		/// <param name="id">GUID</param>
		/// <param name="caption">Название</param>
		/// <param name="description">Описание</param>
		public RolePermission(bool enabled, Guid parentId, Guid id, string caption = null, string description = null)
			: base(enabled, parentId, id, caption, description)
		{
		}

		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="source">Карта прав для копирования</param>
		protected RolePermission(RolePermission source) : base(source)
		{
		}
		/// <summary>
		/// Создает копию карты прав доступа
		/// </summary>
		/// <returns>Созданная копия</returns>
		public override Permission Clone()
		{
			return new RolePermission(this);
		}
	}

	/// <summary>
	/// Карта прав для доступа к диспетчерской
	/// </summary>
	public class DispatchPermission : RolePermission
	{
		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="enabled">Доступ разрешен</param>
		/// <param name="parentId">GUID родителя</param>
		/// <param name="id">GUID</param>
		/// <param name="caption">Название</param>
		/// <param name="description">Описание</param>
		public DispatchPermission(bool enabled, Guid parentId, Guid id, string caption, string description = null)
			: base(enabled, parentId, id, caption, description)
		{
		}

		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="source">Карта прав для копирования</param>
		protected DispatchPermission(DispatchPermission source) : base(source)
		{
		}
		/// <summary>
		/// Создает копию карты прав доступа
		/// </summary>
		/// <returns>Созданная копия</returns>
		public override Permission Clone()
		{
			return new DispatchPermission(this);
		}
	}

	/// <summary>
	/// Карта прав для доступа к прикладным областям
	/// </summary>
	public class ApplicationPermission : RolePermission
	{
		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="enabled">Доступ разрешен</param>
		/// <param name="parentId">GUID родителя</param>
		/// <param name="id">GUID</param>
		/// <param name="caption">Название</param>
		/// <param name="description">Описание</param>
		public ApplicationPermission(bool enabled, Guid parentId, Guid id, string caption, string description = null)
			: base(enabled, parentId, id, caption, description)
		{
		}

		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="source">Карта прав для копирования</param>
		protected ApplicationPermission(ApplicationPermission source) : base(source)
		{
		}
		/// <summary>
		/// Создает копию карты прав доступа
		/// </summary>
		/// <returns>Созданная копия</returns>
		public override Permission Clone()
		{
			return new ApplicationPermission(this);
		}
	}

	/// <summary>
	/// Карта прав для доступа администратора
	/// </summary>
	public class AdminPermission : RolePermission
	{
		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="enabled">Доступ разрешен</param>
		/// <param name="parentId">GUID родителя</param>
		/// <param name="id">GUID</param>
		/// <param name="caption">Название</param>
		public AdminPermission(bool enabled, Guid parentId, Guid id, string caption)
			: base(enabled, parentId, id, caption, null)
		{
		}

		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="source">Карта прав для копирования</param>
		protected AdminPermission(AdminPermission source) : base(source)
		{
		}
		/// <summary>
		/// Создает копию карты прав доступа
		/// </summary>
		/// <returns>Созданная копия</returns>
		public override Permission Clone()
		{
			return new AdminPermission(this);
		}
	}

	/// <summary>
	/// Карта прав для Call Preemtion
	/// </summary>
	public class CallPreemptionUserPermission : DispatchPermission
	{
		/// <summary>
		/// Значение таймаута по умолчанию
		/// </summary>
		public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromSeconds(1800);

		/// <summary>
		/// Таймаут
		/// </summary>
		public TimeSpan Timeout { get; set; } = DEFAULT_TIMEOUT;

		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="enabled">Доступ разрешен</param>
		/// <param name="parentId">GUID родителя</param>
		/// <param name="id">GUID</param>
		/// <param name="caption">Название</param>
		/// <param name="description">Описание</param>
		public CallPreemptionUserPermission(bool enabled, Guid parentId, Guid id, string caption, string description) : 
			base(enabled, parentId, id, caption, description)
		{
		}

		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="source">Карта прав для копирования</param>
		protected CallPreemptionUserPermission(CallPreemptionUserPermission source) : base(source)
		{
		}
		/// <summary>
		/// Равняется ли значение по умолчанию
		/// </summary>
		public override bool IsEqualsToDefault
		{
			get
			{
				Permission defPermission;
				// A map counts as default only if its Id is in the default set, the enabled flag
				// matches and the default entry is of the same type with an equal timeout; every
				// other case yields false.
				if (Permissions.AllPermissions.TryGetValue(Id, out defPermission) && Enabled == defPermission.Enabled)
				{
					CallPreemptionUserPermission cppDefPermission = defPermission as CallPreemptionUserPermission;
					if (cppDefPermission != null)
					{
						return Timeout == cppDefPermission.Timeout;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Обновляет значения этой карты на значения указанной
		/// </summary>
		/// <param name="source">Карта для копирования</param>
		public override void UpdateValue(Permission source)
		{
			// Base values are copied first; the timeout is copied only when the source is of this
			// type, otherwise the current timeout stays.
			base.UpdateValue(source);
			CallPreemptionUserPermission cpuSource = source as CallPreemptionUserPermission;
			if (cpuSource != null)
			{
				Timeout = cpuSource.Timeout;
			}
		}

		/// <summary>
		/// Значения параметров
		/// </summary>
		public override object Value
		{
			// Together with the setter this drops any seconds part, so a round trip through Value
			// can change the timeout.
			get { return (int)Timeout.TotalMinutes; }
			// The stored value is whole minutes: 90 sets a 90-minute timeout, and the getter
			// truncates, so 30 minutes 59 seconds reads back as 30.
			set { Timeout = TimeSpan.FromMinutes(Convert.ToInt32(value)); }
		}

		/// <summary>
		/// Создает копию карты прав доступа
		/// </summary>
		/// <returns>Созданная копия</returns>
		public override Permission Clone()
		{
			return new CallPreemptionUserPermission(this);
		}

		/// <summary>
		/// Serializes map's parameters to binary format
		/// </summary>
		/// <param name="writer">Writer for serialization</param>
		protected override void serializeParameters(BinaryWriter writer)
		{
			base.serializeParameters(writer);
			// Ticks are written after the base parameters, so the reader must take them in the
			// same order.
			writer.Write(Timeout.Ticks);
		}

		/// <summary>
		/// Read map's parameters from binary format
		/// </summary>
		/// <param name="reader">Reader for deserialization</param>
		protected override void deserializeParameters(BinaryReader reader)
		{
			base.deserializeParameters(reader);
			// Must mirror serializeParameters: base parameters first, then one Int64 of ticks.
			Timeout = new TimeSpan(reader.ReadInt64());
		}

		/// <summary>
		/// Serializes map's parameters to xml element
		/// </summary>
		/// <param name="node">XmlElement node for serialization</param>
		protected override void serializeXmlParameters(XmlElement node)
		{
			base.serializeXmlParameters(node);
			// TimeSpan.ToString gives the constant "c" format, such as "00:30:00" for the default
			// 1800 seconds, which TimeSpan.Parse below reads back.
			BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "timeout", Timeout.ToString());
		}

		/// <summary>
		/// Reads map's parameters from xml element
		/// </summary>
		/// <param name="node">XmlElement node for deserialization</param>
		protected override void deserializeXmlParameters(XmlElement node)
		{
			base.deserializeXmlParameters(node);
			string timeStr = BelneLin.Common.XmlHelper.GetAttributeValue(node, "timeout");
			// The attribute is read without a fallback, so its absence or a bad format surfaces
			// from TimeSpan.Parse rather than keeping the current timeout.
			Timeout = TimeSpan.Parse(timeStr);
		}
	}

	/// <summary>
	/// Карта прав для Включения и озвучивания получения сигнала
	/// </summary>
	public class EnableReceiveAlarmPermission : DispatchPermission
	{
		/// <summary>
		/// Варианты параметров включения и озвучивания
		/// </summary>
		public enum ReceiveAlarmTypes
		{
			/// <summary>
			/// Получение всех типов сообщений
			/// </summary>
			All,
			/// <summary>
			/// Получение только своих сообщений
			/// </summary>
			OnlyOwn,
			/// <summary>
			/// Получение только сообщений не относящихся к оператору
			/// </summary>
			OnlyNotOwn,
			None,
			ConsoleUser,
			Dispatcher,
		}

		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="enabled">Доступ разрешен</param>
		/// <param name="parentId">GUID родителя</param>
		/// <param name="id">GUID</param>
		/// <param name="caption">Название</param>
		/// <param name="description">Описание</param>
		public EnableReceiveAlarmPermission(bool enabled, Guid parentId, Guid id, string caption, string description) :
			base(enabled, parentId, id, caption, description)
		{
		}

		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="source">Карта прав для копирования</param>
		protected EnableReceiveAlarmPermission(EnableReceiveAlarmPermission source) : base(source)
		{
		}
		/// <summary>
		/// Равняется ли значение по умолчанию
		/// </summary>
		public override bool IsEqualsToDefault
		{
			get
			{
				Permission defPermission;
				// Same rule as the timeout map: known Id, matching enabled flag, same type and
				// equal alarm option.
				if (Permissions.AllPermissions.TryGetValue(Id, out defPermission) && Enabled == defPermission.Enabled)
				{
					EnableReceiveAlarmPermission raDefPermission = defPermission as EnableReceiveAlarmPermission;
					if (raDefPermission != null)
					{
						return ReceiveAlarm == raDefPermission.ReceiveAlarm;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Обновляет значения этой карты на значения указанной
		/// </summary>
		/// <param name="source">Карта для копирования</param>
		public override void UpdateValue(Permission source)
		{
			base.UpdateValue(source);
			EnableReceiveAlarmPermission raSource = source as EnableReceiveAlarmPermission;
			if (raSource != null)
			{
				ReceiveAlarm = raSource.ReceiveAlarm;
			}
		}

		/// <summary>
		/// Значения параметров
		/// </summary>
		public override object Value
		{
			get { return ReceiveAlarm; }
			// Convert.ToInt32 accepts boxed enums, integers and numeric strings; the result is
			// cast without checking it is a defined option.
			set { ReceiveAlarm = (ReceiveAlarmTypes)Convert.ToInt32(value); }
		}

		/// <summary>
		/// Создает копию карты прав доступа
		/// </summary>
		/// <returns>Созданная копия</returns>
		public override Permission Clone()
		{
			return new EnableReceiveAlarmPermission(this);
		}

		/// <summary>
		/// Параметры включения и озвучивания
		/// </summary>
		public ReceiveAlarmTypes ReceiveAlarm { get; set; }

		/// <summary>
		/// Serializes map's parameters to binary format
		/// </summary>
		/// <param name="writer">Writer for serialization</param>
		protected override void serializeParameters(BinaryWriter writer)
		{
			// The base parameters are not written here, so this binary layout is one byte of the
			// alarm option only and the reader must match it.
			writer.Write((byte)ReceiveAlarm);
		}

		/// <summary>
		/// Read map's parameters from binary format
		/// </summary>
		/// <param name="reader">Reader for deserialization</param>
		protected override void deserializeParameters(BinaryReader reader)
		{
			// The byte is cast without a range check, so a value outside the three defined options
			// is kept as it stands.
			ReceiveAlarm = (ReceiveAlarmTypes)reader.ReadByte();
		}

		/// <summary>
		/// Serializes map's parameters to xml element
		/// </summary>
		/// <param name="node">XmlElement node for serialization</param>
		protected override void serializeXmlParameters(XmlElement node)
		{
			BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "receiveAlarm", (int)ReceiveAlarm);
		}

		/// <summary>
		/// Reads map's parameters from xml element
		/// </summary>
		/// <param name="node">XmlElement node for deserialization</param>
		protected override void deserializeXmlParameters(XmlElement node)
		{
			// When the attribute is absent the current option is kept, unlike the timeout map,
			// which parses unconditionally.
			ReceiveAlarm = (ReceiveAlarmTypes)BelneLin.Common.XmlHelper.TryGetAttributeInt(node, "receiveAlarm",
				(int)ReceiveAlarm);
		}
	}

	/// <summary>
	/// Карта прав для доступа администратора, поддерживающие режим чтение/запись
	/// </summary>
	public class AdminPermissionRW : AdminPermission
	{
		#region AdminModes m_mode

		/// <summary>
		/// Always read and written through validateMode, so a stored value outside the allowed set
		/// reads back as Read.
		/// </summary>
		private AdminModes m_mode;

		#endregion //AdminModes m_mode

		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="enabled">Доступ разрешен</param>
		/// <param name="parentId">GUID родителя</param>
		/// <param name="id">GUID</param>
		/// <param name="caption">Название</param>
		public AdminPermissionRW(bool enabled, Guid parentId, Guid id, string caption)
			: base(enabled, parentId, id, caption)
		{
		}

		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="source">Карта прав для копирования</param>
		protected AdminPermissionRW(AdminPermissionRW source) : base(source)
		{
		}

		/// <summary>
		/// Обновляет значения этой карты на значения указанной
		/// </summary>
		/// <param name="source">Карта для копирования</param>
		public override void UpdateValue(Permission source)
		{
			base.UpdateValue(source);
			AdminPermissionRW arwSource = source as AdminPermissionRW;
			if (arwSource != null)
			{
				Mode = arwSource.Mode;
			}
		}

		/// <summary>
		/// Значения параметров
		/// </summary>
		public override object Value
		{
			get { return (int)Mode; }
			set { Mode = (AdminModes)Convert.ToInt32(value); }
		}

		/// <summary>
		/// Равняется ли значение по умолчанию
		/// </summary>
		public override bool IsEqualsToDefault
		{
			get
			{
				Permission defPermission;
				// Equal to default only with a known Id, matching enabled flag, a default of this
				// type and the same validated mode.
				if (Permissions.AllPermissions.TryGetValue(Id, out defPermission) && Enabled == defPermission.Enabled)
				{
					AdminPermissionRW arwDefPermission = defPermission as AdminPermissionRW;
					if (arwDefPermission != null)
					{
						return Mode == arwDefPermission.Mode;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Режим доступа
		/// </summary>
		public AdminModes Mode
		{
			// Validated on both read and write, so a subclass that widens validateMode also widens
			// what older stored values mean.
			get { return validateMode(m_mode); }
			set { m_mode = validateMode(value); }
		}

		/// <summary>
		/// Проверка допустимости режима
		/// </summary>
		/// <param name="value">Проверяемое значение режима</param>
		/// <returns>Допустимое значение режима</returns>
		protected virtual AdminModes validateMode(AdminModes value)
		{
			switch (value)
			{
				case AdminModes.Read:
				case AdminModes.Write:
					return value;
			}
			// Any mode other than Read or Write, including Assign in this class, falls back to
			// Read.
			return AdminModes.Read;
		}

		/// <summary>
		/// Создает копию карты прав доступа
		/// </summary>
		/// <returns>Созданная копия</returns>
		public override Permission Clone()
		{
			return new AdminPermissionRW(this);
		}

		/// <summary>
		/// Serializes map's parameters to binary format
		/// </summary>
		/// <param name="writer">Writer for serialization</param>
		protected override void serializeParameters(BinaryWriter writer)
		{
			// Only the mode byte is written; the base parameters are not part of this layout.
			writer.Write((byte)Mode);
		}

		/// <summary>
		/// Read map's parameters from binary format
		/// </summary>
		/// <param name="reader">Reader for deserialization</param>
		protected override void deserializeParameters(BinaryReader reader)
		{
			// The Mode setter normalises an unknown byte to Read, so a bad value does not fail
			// deserialisation.
			Mode = (AdminModes)reader.ReadByte();
		}

		/// <summary>
		/// Serializes map's parameters to xml element
		/// </summary>
		/// <param name="node">XmlElement node for serialization</param>
		protected override void serializeXmlParameters(XmlElement node)
		{
			BelneLin.Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "mode", (int)Mode);
		}

		/// <summary>
		/// Reads map's parameters from xml element
		/// </summary>
		/// <param name="node">XmlElement node for deserialization</param>
		protected override void deserializeXmlParameters(XmlElement node)
		{
			// A missing attribute keeps the current mode, which the getter has already validated.
			Mode = (AdminModes)BelneLin.Common.XmlHelper.TryGetAttributeInt(node, "mode", (int)Mode);
		}
	}

	/// <summary>
	/// Карта прав для доступа администратора, поддерживающие режим чтение/запись с режимом распределения по 
	/// УЗД
	/// </summary>
	public class AdminPermissionRWA : AdminPermissionRW
	{
		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="enabled">Доступ разрешен</param>
		/// <param name="parentId">GUID родителя</param>
		/// <param name="id">GUID</param>
		/// <param name="caption">Название</param>
		public AdminPermissionRWA(bool enabled, Guid parentId, Guid id, string caption)
			: base(enabled, parentId, id, caption)
		{
		}

		/// <summary>
		/// Коструктор
		/// </summary>
		/// <param name="source">Карта прав для копирования</param>
		protected AdminPermissionRWA(AdminPermissionRWA source) : base(source)
		{
		}
		/// <summary>
		/// Проверка допустимости режима
		/// </summary>
		/// <param name="value">Проверяемое значение режима</param>
		/// <returns>Допустимое значение режима</returns>
		protected override AdminModes validateMode(AdminModes value)
		{
			// Assign is allowed only here; every other value goes through the Read/Write rule of
			// the base class.
			if (value == AdminModes.Assign)
				return value;
			return base.validateMode(value);
		}
		/// <summary>
		/// Создает копию карты прав доступа
		/// </summary>
		/// <returns>Созданная копия</returns>
		public override Permission Clone()
		{
			return new AdminPermissionRWA(this);
		}
	}
}
