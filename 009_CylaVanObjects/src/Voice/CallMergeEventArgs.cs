using System;
using System.IO;
using System.Text;
using BelneLin.Common;
using CylaVan.Objects.Serialization;

namespace CylaVan.Objects.Voice
{
	/// <summary>
	/// Информация об объединении двх вызовов.
	/// </summary>
	public class CallMergeEventArgs : EventArgs, ISerializableObjectFactory
	{
		/// <summary>
		/// Needed for factory-based deserialization; ids stay Guid.Empty until Deserialize runs.
		/// </summary>
		public CallMergeEventArgs() { }

		/// <summary>
		/// Конструктор.
		/// </summary>
		public CallMergeEventArgs(Guid callIdOld, Guid callIdNew)
		{
			CallIdOld = callIdOld;
			CallIdNew = callIdNew;
		}

		/// <summary>
		/// Старый ID объединенного вызова.
		/// </summary>
		public Guid CallIdOld { get; private set; }

		/// <summary>
		/// Новый ID объединенного вызова.
		/// </summary>
		public Guid CallIdNew { get; private set; }
		
		/// <summary>
		/// Writes the old id then the new id as 16 raw bytes each; Deserialize reads the same
		/// order.
		/// </summary>
		public void Serialize(BinaryWriter writer)
		{
			writer.Write(CallIdOld.ToByteArray());
			writer.Write(CallIdNew.ToByteArray());
		}

		/// <summary>
		/// Десериализация события.
		/// </summary>
		public void Deserialize(BinaryReader reader)
		{
            // Delegates to the factory overload; these fields are plain Guids, so the factory goes
            // unused.
            Deserialize(reader, ObjectDeserializer.Instance);
		}

		public void Deserialize(BinaryReader reader, IObjectFactory factory)
		{
			CallIdOld = new Guid(reader.ReadBytes(16));
			CallIdNew = new Guid(reader.ReadBytes(16));
		}

		/// <summary>
		/// Вывод информации об объекте в StringBuilder.
		/// </summary>
		public void Dump(StringBuilder sb)
		{
			sb.AppendLine("CallID Old: " + CallIdOld.ToString());
			sb.AppendLine("CallID New: " + CallIdNew.ToString());
		}
	}
}
