/*
 * Pairs a talk-request action type with a caption that, when none is given, defaults to the
 * localized name of the type. It writes to XML as Type and Caption attributes, and to binary as a
 * type byte followed by the caption string, read back in that same order.
 */
using System;
using System.IO;
using System.Xml;
using BelneLin.Common;

namespace CylaVan.Objects.Profiles.RequestToTalkProfiles
{
    public class RequestToTalkAction : IEquatable<RequestToTalkAction>
    {
        public string Caption { get; set; } = String.Empty;
        public RequestToTalkAction()
        { }
        public RequestToTalkAction(RequestToTalkActionTypes actionType, string caption = null)
        {
            ActionType = actionType;
            // A null, empty or whitespace caption is replaced by the localized name of the action
            // type.
            Caption = string.IsNullOrWhiteSpace(caption) ? EnumLocalizer2.Localize(actionType, true) : caption;
        }
        public RequestToTalkAction(RequestToTalkAction source)
        {
            ActionType = source.ActionType;
            Caption = source.Caption;
        }
        public RequestToTalkActionTypes ActionType { get; set; }
        public bool Equals(RequestToTalkAction other)
        {
            // Equal only when both the type and the exact caption match.
            return (other != null && other.ActionType == ActionType && other.Caption == Caption);
        }
		public void Serialize(XmlElement node)
		{
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "Type", (byte)ActionType);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Caption", Caption);
		}

		public void Deserialize(XmlElement node)
		{
			// A missing Type attribute keeps the current ActionType.
			ActionType = (RequestToTalkActionTypes)(byte)XmlHelper.TryGetAttributeInt(node, "Type", (byte)ActionType);
            // ActionType is read first because the default caption for a missing attribute is
            // localized from the newly read type.
            Caption = XmlHelper.GetAttributeValue(node, "Caption", EnumLocalizer2.Localize(ActionType, true));
		}

		public void Serialize(BinaryWriter writer)
		{
            writer.Write((byte)ActionType);
            writer.Write(Caption);
		}

		public void Deserialize(BinaryReader reader)
		{
			ActionType = (RequestToTalkActionTypes)reader.ReadByte();
            Caption = reader.ReadString();
		}
	}
}
