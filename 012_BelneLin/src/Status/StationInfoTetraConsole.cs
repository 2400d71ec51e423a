/*
 * Holds the connection settings of a station reached through a console link, and writes them to
 * and reads them from XML attributes on one element. Serialize and Deserialize use the same
 * attribute names. The user name and password are stored encrypted, with the station's Guid text
 * as the key, so decrypting them needs the Guid that was written alongside them.
 */
namespace BelneLin.Status
{
    public class StationInfoTetraConsole : StationInfoCommon
    {
        public StationInfoTetraConsole()
        {

        }

        public string LocalInterface { get; set; } = string.Empty;

        public int LocalVoicePort { get; set; }

        public string UserName { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

		public override void Serialize(System.Xml.XmlElement node)
		{
			Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "Guid", this.Guid.ToString());
			Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "Used", this.Used.ToString());
			Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalInterface", LocalInterface);
			Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalVoicePort", LocalVoicePort);
			Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "UserName", Common.DefaultCrypter.Encrypt(Guid.ToString(), UserName));
			Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "Password", Common.DefaultCrypter.Encrypt(Guid.ToString(), Password));
		}

		public override void Deserialize(System.Xml.XmlElement node)
		{
			// Guid is read first because the two decrypt calls below use it as the key; reading it
			// after them would decrypt with whatever Guid the object held before.
			this.Guid = Common.XmlHelper.TryGetAttributeGuid(node, "Guid", Guid);
			this.Used = Common.XmlHelper.TryGetAttributeBoolean(node, "Used", Used);
			this.LocalInterface = Common.XmlHelper.GetAttributeValue(node, "LocalInterface", LocalInterface);
			this.LocalVoicePort = Common.XmlHelper.TryGetAttributeInt(node, "LocalVoicePort", LocalVoicePort);
			this.UserName = Common.DefaultCrypter.Decrypt(Guid.ToString(), Common.XmlHelper.GetAttributeValue(node, "UserName"));
			this.Password = Common.DefaultCrypter.Decrypt(Guid.ToString(), Common.XmlHelper.GetAttributeValue(node, "Password"));
		}
    }
}
