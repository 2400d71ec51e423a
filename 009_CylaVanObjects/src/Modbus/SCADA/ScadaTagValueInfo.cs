/*
 * Carries a SCADA tag's current reading and its state: the boxed value with a ScadaValueType
 * describing it, the raw Int64, the last error, status flag, threshold ID, owning tag Guid and
 * update time. Value and ValueType have private setters and are changed together, through the
 * SetValue overloads, SetNullValue, UpdateValuebyDynamic, Update and Deserialize. This keeps the
 * pairing that Serialize casts on. Update copies either another ScadaTagValueInfo or a live
 * ScadaTagBase into this object. Serialize and Deserialize write and read the same field order
 * under LockManager, so any change to one must be mirrored in the other.
 */
using GALVETIX.Lock;
using System;
using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.SCADA
{
	// Информация о значении тэга Scada
	public class ScadaTagValueInfo : ObjectBase
	{
		// поле значения
		private Object m_Value;
		// Тип значения
		private ScadaValueType m_ValueType;
		// !Привязка к тэгу!
		private Guid m_TagGuid = Guid.Empty;
		// Последняя ошибка
		private String m_lastError = String.Empty;
		// Был ли получен в последний раз?
		private Boolean m_status = false;
		// Сырое значение, которое было прочитано с RTU.
		private Int64? m_RawValue = 0;
		// Последний порог
		private int? m_ThresholdID = null;
		// Момент обновления значения
		private DateTime m_LastUpdateTime = DateTime.MinValue;

		/// <summary>
		/// Leaves TagGuid empty, RawValue at 0 rather than null, and ThresholdID null.
		/// </summary>
		public ScadaTagValueInfo()
		{
		}

		// Конструктор с привязкой к тэгу - если передан идентификатор тэга (для удалённых запросов над тэгом)
		public ScadaTagValueInfo(Guid tagGuid)
		{
			TagGuid = tagGuid;
		}

		// Конструктор
		public ScadaTagValueInfo(ScadaTagBase tag)
		{
			// Takes the tag's Guid, state and value through the ScadaTagBase branch of Update.
			Update(tag);
		}

		// Десериализующий конструктор
		public ScadaTagValueInfo(BinaryReader reader)
		{
			// The field initializers run before Deserialize, and Deserialize only assigns RawValue
			// and ThresholdID when their flags are set. So a stream without a raw value leaves
			// RawValue at 0, and one without a threshold leaves ThresholdID null.
			Deserialize(reader);
		}

		public DateTime LastUpdateTime { get { return m_LastUpdateTime; } set { m_LastUpdateTime = value; } }

		public Guid TagGuid { get { return m_TagGuid; } private set { m_TagGuid = value; } }

		public Int64? RawValue { get { return m_RawValue; } set { m_RawValue = value; } }

		public Object Value { get { return m_Value; } private set { m_Value = value; } }

		public ScadaValueType ValueType { get { return m_ValueType; } private set { m_ValueType = value; } }

		public String LastError { get { return m_lastError; } set { m_lastError = value; } }

		public Boolean Status { get { return m_status; } set { m_status = value; } }
		
		public Int32? ThresholdID { get { return m_ThresholdID; } set { m_ThresholdID = value; } }

		public override ObjectType ObjectType
		{
 			// Reports the ScadaDeviceUpdateQuery object type rather than a type of its own.
 			get
 			{
 				// Как запись ссылочного объекта
 				return BelneLin.Common.ObjectType.ScadaDeviceUpdateQuery;
 			}
		}



		// Операции с типизированными значениями...
		public void SetNullValue()
		{
			Value = null;
			ValueType = ScadaValueType.None;
		}
		public void SetValue(Boolean NewValue)
		{
			Value = NewValue;
			ValueType = ScadaValueType.Boolean;
		}
		public void SetValue(Int16 NewValue)
		{
			Value = NewValue;
			ValueType = ScadaValueType.Int16;
		}
		public void SetValue(UInt16 NewValue)
		{
			Value = NewValue;
			ValueType = ScadaValueType.UInt16;
		}
		public void SetValue(Int32 NewValue)
		{
			Value = NewValue;
			ValueType = ScadaValueType.Int32;
		}
		public void SetValue(UInt32 NewValue)
		{
			Value = NewValue;
			ValueType = ScadaValueType.UInt32;
		}
		public void SetValue(Int64 NewValue)
		{
			Value = NewValue;
			ValueType = ScadaValueType.Int64;
		}
		public void SetValue(UInt64 NewValue)
		{
			Value = NewValue;
			ValueType = ScadaValueType.UInt64;
		}
		public void SetValue(Single NewValue)
		{
			// A Single is tagged Float, the only overload whose ScadaValueType name differs from
			// the CLR type name.
			Value = NewValue;
			ValueType = ScadaValueType.Float;
		}
		public void SetValue(Double NewValue)
		{
			Value = NewValue;
			ValueType = ScadaValueType.Double;
		}
		public void SetValue(String NewValue)
		{
			Value = NewValue;
			ValueType = ScadaValueType.String;
		}

		/// <summary>
		/// Обновляет значения из другого тэга
		/// </summary>
		/// <param name="source"></param>
		public override void Update(IObjectBase<int> source)
		{
			// A ScadaTagValueInfo source is copied whole, including ID, Name and Description.
			if (source is ScadaTagValueInfo)
			{
				ScadaTagValueInfo valInfo = source as ScadaTagValueInfo;
				this.ID = valInfo.ID;
				this.Name = valInfo.Name;
				this.Description = valInfo.Description;
				this.LastUpdateTime = valInfo.LastUpdateTime;
				this.TagGuid = valInfo.TagGuid;
				this.LastError = valInfo.LastError;
				this.Status = valInfo.Status;
				this.RawValue = valInfo.RawValue;
				this.Value = valInfo.Value;
				this.ValueType = valInfo.ValueType;
				this.ThresholdID = valInfo.ThresholdID;
			}
			else if (source is ScadaTagBase)
			{
				// From a live tag only runtime state is copied, and ID, Name and Description stay
				// as they were. RawValue and ThresholdID change only when the source is a
				// RequestedScadaTag; otherwise they keep their previous values.
				ScadaTagBase tag = source as ScadaTagBase;
				this.LastUpdateTime = tag.LastUpdateTime;
				this.TagGuid = tag.ScadaGuid;
				this.LastError = tag.LastError;
				this.Status = tag.Status;
				// The value goes through UpdateValuebyDynamic, so a value of an unlisted type
				// becomes null with type None, and a null value throws at GetType.
				this.UpdateValuebyDynamic(tag.ValueInfo.Value);
				if(source is RequestedScadaTag)
				{
					this.RawValue = ((RequestedScadaTag)source).RawValue;
					this.ThresholdID = ((RequestedScadaTag)source).ValueInfo.ThresholdID;
				}
			}
			else base.Update(source);
		}

		// Внутрение преобразователи
		public void UpdateValuebyDynamic(Object TagValue)
		{
			// Dispatches on the simple type name of the boxed value: a boxed Int32 of 5 gives
			// Value 5 and ValueType Int32, while a Byte or Decimal falls to default and clears the
			// value. TagValue must not be null, since GetType on null throws.
			switch (TagValue.GetType().Name)
			{
				case "String":
					Value = (String)TagValue;
					ValueType = ScadaValueType.String;
					break;
				case "Boolean":
					Value = (Boolean)TagValue;
					ValueType = ScadaValueType.Boolean;
					break;
				case "Int16":
					Value = (Int16)TagValue;
					ValueType = ScadaValueType.Int16;
					break;
				case "UInt16":
					Value = (UInt16)TagValue;
					ValueType = ScadaValueType.UInt16;
					break;
				case "Int32":
					Value = (Int32)TagValue;
					ValueType = ScadaValueType.Int32;
					break;
				case "UInt32":
					Value = (UInt32)TagValue;
					ValueType = ScadaValueType.UInt32;
					break;
				case "Int64":
					Value = (Int64)TagValue;
					ValueType = ScadaValueType.Int64;
					break;
				case "UInt64":
					Value = (UInt64)TagValue;
					ValueType = ScadaValueType.UInt64;
					break;
				case "Single":
					Value = (Single)TagValue;
					ValueType = ScadaValueType.Float;
					break;
				case "Double":
					Value = (Double)TagValue;
					ValueType = ScadaValueType.Double;
					break;
				default:
					Value = null;
					ValueType = ScadaValueType.None;
					break;
			}
		}

		/// <summary>
		/// Сериализатор значения тэга
		/// </summary>
		public override void Serialize(BinaryWriter writer)
		{
			using (LockManager.Lock(this))
			{
				// After the base fields the layout is: 16 Guid bytes, the length-prefixed error
				// string, a status byte, and the type as Int32. Then come the value in its own
				// width (nothing for None), a flag plus Int64 raw value, a flag plus Int32
				// threshold, and the time as Int64 ticks.
				base.Serialize(writer);
				writer.Write(m_TagGuid.ToByteArray());
				writer.Write(m_lastError);
				writer.Write(m_status);
				// Записываем тип данных значения
				writer.Write((Int32)ValueType);
				// Записываем значение как типизированный объект.
				switch (ValueType)
				{
					case ScadaValueType.Boolean:
						writer.Write((Boolean)m_Value);
						break;
					case ScadaValueType.UInt16:
						writer.Write((UInt16)m_Value);
						break;
					case ScadaValueType.Int16:
						writer.Write((Int16)m_Value);
						break;
					case ScadaValueType.UInt32:
						writer.Write((UInt32)m_Value);
						break;
					case ScadaValueType.Int32:
						writer.Write((Int32)m_Value);
						break;
					case ScadaValueType.UInt64:
						writer.Write((UInt64)m_Value);
						break;
					case ScadaValueType.Int64:
						writer.Write((Int64)m_Value);
						break;
					case ScadaValueType.Float:
						writer.Write((Single)m_Value);
						break;
					case ScadaValueType.Double:
						writer.Write((Double)m_Value);
						break;
					case ScadaValueType.String:
						writer.Write((String)m_Value);
						break;
				}
				// Nullable fields are written as a presence flag, followed by the value only when
				// present. For example, RawValue 42 with no threshold writes true, 42 as eight
				// bytes, then false.
				writer.Write(m_RawValue.HasValue);
				if (m_RawValue.HasValue)
				{
					writer.Write(m_RawValue.Value);
				}

				writer.Write(m_ThresholdID.HasValue);
				if (m_ThresholdID.HasValue)
				{
					writer.Write(m_ThresholdID.Value);
				}

				// Only Ticks are stored, so DateTime.Kind is not kept and reads back as
				// Unspecified.
				writer.Write(m_LastUpdateTime.Ticks);
			}
		}
		/// <summary>
		/// Десериализатор значения тэга
		/// </summary>
		public override void Deserialize(BinaryReader reader)
		{
			using (LockManager.Lock(this))
			{
				base.Deserialize(reader);
				// Reads must follow exactly the order Serialize writes; any shift misreads every
				// later field.
				TagGuid = new Guid(reader.ReadBytes(16));
				LastError = reader.ReadString();
				Status = reader.ReadBoolean();
				// Читаем тип данных значения
				ValueType = (ScadaValueType)reader.ReadInt32();
				// Читаем значение как типизированный объект.
				switch (ValueType)
				{
					case ScadaValueType.Boolean:
						Value = reader.ReadBoolean();
						break;
					case ScadaValueType.UInt16:
						Value = reader.ReadUInt16();
						break;
					case ScadaValueType.Int16:
						Value = reader.ReadInt16();
						break;
					case ScadaValueType.UInt32:
						Value = reader.ReadUInt32();
						break;
					case ScadaValueType.Int32:
						Value = reader.ReadInt32();
						break;
					case ScadaValueType.UInt64:
						Value = reader.ReadUInt64();
						break;
					case ScadaValueType.Int64:
						Value = reader.ReadInt64();
						break;
					case ScadaValueType.Float:
						Value = reader.ReadSingle();
						break;
					case ScadaValueType.Double:
						Value = reader.ReadDouble();
						break;
					case ScadaValueType.String:
						Value = reader.ReadString();
						break;
				}
				if (reader.ReadBoolean())
				{
					RawValue = reader.ReadInt64();
				}
				if (reader.ReadBoolean())
				{
					ThresholdID = reader.ReadInt32();
				}
				LastUpdateTime = new DateTime(reader.ReadInt64());
			}
		}
	}
}
