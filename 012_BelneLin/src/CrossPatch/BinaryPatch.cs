using System;
using System.IO;
using System.Xml;
using BelneLin.Common;

namespace BelneLin.CrossPatch
{
	/// <summary>
	/// A repeater slot that binary patching can link.
	/// </summary>
	public class RepeaterInfo
	{
		public Guid Id { get; set; }
		public string Name { get; set; } = string.Empty;
	}

	/// <summary>
	/// One rule of a binary patch mode: calls of the chosen kinds on the source repeater slot are
	/// passed to the target repeater slot. TargetId 0 matches any called id.
	/// </summary>
	public class BinaryPatchFilter
	{
		public Guid SourceRepeaterId { get; set; }
		public byte SourceSlotId { get; set; }
		public Guid TargetRepeaterId { get; set; }
		public byte TargetSlotId { get; set; }
		public bool DataCall { get; set; }
		public bool VoiceCall { get; set; } = true;
		public bool GroupCall { get; set; } = true;
		public bool PrivateCall { get; set; }
		public uint TargetId { get; set; }

		public void Serialize(BinaryWriter writer)
		{
			writer.Write(SourceRepeaterId.ToByteArray());
			writer.Write(SourceSlotId);
			writer.Write(TargetRepeaterId.ToByteArray());
			writer.Write(TargetSlotId);
			writer.Write(DataCall);
			writer.Write(VoiceCall);
			writer.Write(GroupCall);
			writer.Write(PrivateCall);
			writer.Write(TargetId);
		}

		public void Deserialize(BinaryReader reader)
		{
			SourceRepeaterId = new Guid(reader.ReadBytes(16));
			SourceSlotId = reader.ReadByte();
			TargetRepeaterId = new Guid(reader.ReadBytes(16));
			TargetSlotId = reader.ReadByte();
			DataCall = reader.ReadBoolean();
			VoiceCall = reader.ReadBoolean();
			GroupCall = reader.ReadBoolean();
			PrivateCall = reader.ReadBoolean();
			TargetId = reader.ReadUInt32();
		}

		public void Serialize(XmlElement node)
		{
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "SourceRepeaterId", SourceRepeaterId);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "SourceSlotId", SourceSlotId);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "TargetRepeaterId", TargetRepeaterId);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "TargetSlotId", TargetSlotId);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "DataCall", DataCall);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "VoiceCall", VoiceCall);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "GroupCall", GroupCall);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "PrivateCall", PrivateCall);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "TargetId", TargetId);
		}

		public void Deserialize(XmlElement node)
		{
			SourceRepeaterId = XmlHelper.TryGetAttributeGuid(node, "SourceRepeaterId", SourceRepeaterId);
			SourceSlotId = (byte)XmlHelper.TryGetAttributeInt(node, "SourceSlotId", SourceSlotId);
			TargetRepeaterId = XmlHelper.TryGetAttributeGuid(node, "TargetRepeaterId", TargetRepeaterId);
			TargetSlotId = (byte)XmlHelper.TryGetAttributeInt(node, "TargetSlotId", TargetSlotId);
			DataCall = XmlHelper.TryGetAttributeBoolean(node, "DataCall", DataCall);
			VoiceCall = XmlHelper.TryGetAttributeBoolean(node, "VoiceCall", VoiceCall);
			GroupCall = XmlHelper.TryGetAttributeBoolean(node, "GroupCall", GroupCall);
			PrivateCall = XmlHelper.TryGetAttributeBoolean(node, "PrivateCall", PrivateCall);
			TargetId = XmlHelper.TryGetAttributeUInt(node, "TargetId", TargetId);
		}
	}

	/// <summary>
	/// A call currently passed from one repeater slot to another.
	/// </summary>
	public class BinaryPatchSession
	{
		public Guid SourceRepeaterId { get; set; }
		public byte SourceSlotId { get; set; }
		public Guid TargetRepeaterId { get; set; }
		public byte TargetSlotId { get; set; }
		public uint TargetId { get; set; }
		public DateTime Started { get; set; } = DateTime.Now;
	}
}
