/*
 * Holds the port, login and password of a station of this service type as XML attributes. Login
 * and password are passed through DefaultCrypter with the station Guid string on both write and
 * read. Serialize writes Guid and Used itself instead of calling the base. Deserialize reads Guid
 * before decrypting, because both decrypt calls depend on it.
 */
using System;
using System.Xml;
using BelneLin.Common;

namespace BelneLin.Status
{
    public class StationInfoTetraEcadiService : StationInfoCommon
    {
        /// <summary>
        /// Default port, used when the XML has no Port attribute.
        /// </summary>
        public int Port { get; set; } = 49999;

        public string Login { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public StationInfoTetraEcadiService()
        {
        }

        public override void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "Guid", Guid.ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "Used", Used.ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "Port", Port);
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "Login", DefaultCrypter.Encrypt(Guid.ToString(), Login));
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "Password", DefaultCrypter.Encrypt(Guid.ToString(), Password));
        }

        public override void Deserialize(XmlElement node)
        {
            // Guid must load before Login and Password, since both Decrypt calls below take its
            // string form.
            Guid = XmlHelper.TryGetAttributeGuid(node, "Guid", Guid);
            Used = XmlHelper.TryGetAttributeBoolean(node, "Used", Used);
            Port = XmlHelper.TryGetAttributeInt(node, "Port", Port);
            Login = DefaultCrypter.Decrypt(Guid.ToString(), XmlHelper.GetAttributeValue(node, "Login"));
            Password = DefaultCrypter.Decrypt(Guid.ToString(), XmlHelper.GetAttributeValue(node, "Password"));
        }
    }
}
