/*
 * Holds multi-factor authentication settings: whether MFA is required, which code delivery
 * channels are allowed, and how long to wait for the code. The settings have two stored forms. One
 * is XML attributes, which Save and Load wrap as a whole XML document. The other is a compact
 * binary form that carries only the flags and not Timeout. Merge combines a global and a per-user
 * config into an effective one, and SetDefaults fills a per-user config from the global one.
 */
using System.Xml;
using System.IO;
using System;

using BelneLin.Common;
using BelneLin.Network;
using BelneLin.Security;

using static BelneLin.Constants;

namespace CylaVan.Objects.ServerConfig
{
    /// <summary>
    /// Параметры многофакторной авторизации
    /// </summary>
    public class MfaConfig : IEquatable<MfaConfig>
    {
        /// <summary>
        /// Использовать многофакторную авторизацию
        /// </summary>
        public bool Used { get; set; } = false;

        /// <summary>
        /// Допускается отправка по электронной почте
        /// </summary>
        public bool AllowSendEmail { get; set; } = true;

        /// <summary>
        /// Допускается отправка по SMS
        /// </summary>
        public bool AllowSendSms { get; set; } = true;

        /// <summary>
        /// Допускается использование приложения Authentificator
        /// </summary>
        public bool AllowAuthentificator { get; set; } = true;

        /// <summary>
        /// Период ожидания кода многофакторной авторизации
        /// </summary>
        public TimeSpan Timeout { get; set; } = C_WAIT_MFA;

        /// <summary>
        /// Копирование данных из заданного объекта
        /// </summary>
        public void Update(MfaConfig source)
        {
            Used = source.Used;
            AllowSendEmail = source.AllowSendEmail;
            AllowSendSms = source.AllowSendSms;
            AllowAuthentificator = source.AllowAuthentificator;
            Timeout = source.Timeout;
        }
        /// <summary>
        /// Сравнивает данные с объектом source на идентичность
        /// </summary>
        public bool Equals(MfaConfig? other)
        {
            return Used == other.Used
                && AllowSendEmail == other.AllowSendEmail
                && AllowSendSms == other.AllowSendSms
                && AllowAuthentificator == other.AllowAuthentificator
                && Timeout == other.Timeout;
        }
        /// <summary>
        /// Сериализует параметры в XML
        /// </summary>
        /// <param name="node">Тег настроек</param>
        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, nameof(Used), Used);
            // The attribute names SendEmail and SendSms differ from the property names;
            // Deserialize reads the same names.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "SendEmail", AllowSendEmail);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "SendSms", AllowSendSms);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, nameof(AllowAuthentificator), AllowAuthentificator);
            // Timeout is stored as whole seconds, and the cast drops any fraction: 90.7 s is
            // written as 90.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, nameof(Timeout), (int)Timeout.TotalSeconds);
        }

        /// <summary>
        /// Десериализует параметры из XML
        /// </summary>
        /// <param name="node">Тег настроек</param>
        public void Deserialize(XmlElement node)
        {
            Used = XmlHelper.TryGetAttributeBoolean(node, nameof(Used), Used);
            AllowSendEmail = XmlHelper.TryGetAttributeBoolean(node, "SendEmail", AllowSendEmail);
            AllowSendSms = XmlHelper.TryGetAttributeBoolean(node, "SendSms", AllowSendSms);
            AllowAuthentificator = XmlHelper.TryGetAttributeBoolean(node, nameof(AllowAuthentificator), AllowAuthentificator);
            // The current value in seconds is the fallback, so sub-second parts of Timeout do not
            // survive this step.
            Timeout = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(node, nameof(Timeout), (int)Timeout.TotalSeconds));
        }

        /// <summary>
        /// MFA is required when the user requires it, or when the global config requires it and the
        /// method is not Pincode. For example, global Used true, user Used false and Pincode give
        /// false. A channel is allowed only when both configs allow it, and Timeout is always taken
        /// from the global config.
        /// </summary>
        public static MfaConfig Merge(MfaConfig global, MfaConfig user, AuthMethods authMethod)
        {
            var result = new MfaConfig() {
                Used = (global.Used && (authMethod != AuthMethods.Pincode)) || user.Used,
                AllowSendEmail = global.AllowSendEmail && user.AllowSendEmail,
                AllowSendSms = global.AllowSendSms && user.AllowSendSms,
                AllowAuthentificator = global.AllowAuthentificator && user.AllowAuthentificator,
                Timeout = global.Timeout
            };

            return result;
        }

        /// <summary>
        /// Turns per-user MFA off. If the global config allows the authenticator app, the user is
        /// limited to that channel alone; otherwise all three channels are allowed.
        /// </summary>
        public void SetDefaults(MfaConfig global)
        {
            Used = false;
            if (global.AllowAuthentificator)
            {
                AllowSendEmail = false;
                AllowSendSms = false;
                AllowAuthentificator = true;
            } else
            {
                AllowSendEmail = true;
                AllowSendSms = true;
                AllowAuthentificator = true;
            }
            Timeout = C_WAIT_MFA;
        }

        public string Save()
        {
            var doc = new XmlDocument();
            // MarkingXmlDocument supplies the element that receives the attributes; Save returns
            // the whole document as a string.
            var node = XmlHelper.MarkingXmlDocument(doc);
            Serialize(node);
            return doc.OuterXml;
        }

        public void Load(string xml)
        {
            // Empty or whitespace input leaves every setting unchanged.
            if (string.IsNullOrWhiteSpace(xml)) { return; }

            var doc = new XmlDocument();
            doc.LoadXml(xml);
            if (doc.DocumentElement != null)
            {
                Deserialize(doc.DocumentElement);
            }
        }

        /// <summary>
        /// Writes Used first, then the three channel flags only when Used is true; Timeout is never
        /// written.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Used);
            if (Used)
            {
                writer.Write(AllowSendEmail);
                writer.Write(AllowSendSms);
                writer.Write(AllowAuthentificator);
            }
        }

        /// <summary>
        /// Десериализует параметры из BinaryReader
        /// </summary>
        public void Deserialize(BinaryReader reader)
        {
            Used = reader.ReadBoolean();
            // When Used is false, no more bytes are read and each flag becomes true. So a false
            // flag written with Used false comes back as true, and Timeout is left as it was. The
            // read order must match the write order in Serialize.
            AllowSendEmail = !Used || reader.ReadBoolean();
            AllowSendSms = !Used || reader.ReadBoolean();
            AllowAuthentificator = !Used || reader.ReadBoolean();
        }
    }
}
