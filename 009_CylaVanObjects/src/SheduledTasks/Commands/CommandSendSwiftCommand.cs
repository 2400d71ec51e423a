/*
 * A scheduled command that sends a radio event with two numeric parameters to a list of
 * recipients. The stream starts with a version byte. The recipient type comes before the list
 * because each RecipientInfo is written and read according to it.
 */
using System.Collections.Generic;
using System.IO;
using BelneLin.Common;
using BelneLin.ServerEvents;

namespace CylaVan.Objects.SheduledTasks.Commands
{
	public class CommandSendSwiftCommand : CommandInfo, IRecipientCommand
	{
		const byte C_VERSION = 1;
		public CommandSendSwiftCommand(TaskInfo owner)
			: base(owner, CommandType.SendSwiftCommand)
		{ }

		public RadioEvents RadioEvent { get; set; } = RadioEvents.UploadFile;
		public uint Param1 { get; set;}
		public uint Param2 { get; set; }
		public ObjectType RecipientType { get; set; } = ObjectType.Radio;
		public List<RecipientInfo> Recipients { get; } = new List<RecipientInfo>();

		public override void Serialize(BinaryWriter writer)
		{
			writer.Write(C_VERSION);
			writer.Write((byte)RadioEvent);
			writer.Write(Param1);
			writer.Write(Param2);
			writer.Write((byte)RecipientType);
			// The count is an Int16, matched by ReadInt16 in Deserialize.
			writer.Write((short)Recipients.Count);
			foreach (var recipient in Recipients)
			{
				recipient.Serialize(RecipientType, writer);
			}
		}

		public override void Deserialize(BinaryReader reader)
		{
			// The version byte is read and discarded, and the fields after it are read the same
			// way for any value.
			reader.ReadByte();
			RadioEvent = (RadioEvents)reader.ReadByte();
			Param1 = reader.ReadUInt32();
			Param2 = reader.ReadUInt32();
			RecipientType = (ObjectType)reader.ReadByte();
			Recipients.Clear();
			int count = reader.ReadInt16();
			for (int i = 0; i < count; i++)
			{
				Recipients.Add(new RecipientInfo(RecipientType, reader));
			}
		}
	}
}
