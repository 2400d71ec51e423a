using System.Xml;

using BelneLin.Common;
using BelneLin.Security;

namespace CylaVan.Objects.ServerConfig
{
    /// <summary>
    /// Параметры Windows авторизации
    /// </summary>
    public class WindowsConfig : System.IEquatable<WindowsConfig>
    {
        /// <summary>
        /// Разрешить использование доменной аутентификации
        /// </summary>
        public bool AllowLogon { get; set; } = true;

        /// <summary>
        /// Параметры разграничения доступа
        /// </summary>
        public AccessConfig Access { get; } = new AccessConfig();

        /// <summary>
        /// Возвращает параметры входа для Web API
        /// </summary>
        public AuthApiCredentialsWindows GetApiCredentials()
        {
            // Domain sign-in carries no stored secrets; the credentials object is built from a
            // fixed flag only.
            return new AuthApiCredentialsWindows(true);
        }

        /// <summary>
        /// Копирование данных из заданного объекта
        /// </summary>
        public void Update(WindowsConfig source)
        {
            AllowLogon = source.AllowLogon;

            Access.Update(source.Access);
        }

        /// <summary>
        /// Сравнивает данные с объектом source на идентичность
        /// </summary>
        public bool Equals(WindowsConfig? other)
        {
            // The other object must not be null.
            return AllowLogon == other.AllowLogon
                    && Access.Equals(other.Access);
        }

        /// <summary>
        /// Сериализует параметры в XML
        /// </summary>
        /// <param name="node">Тег настроек</param>
        /// <param name="full">Полная конфигурация</param>
        public void Serialize(XmlElement node, bool full)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, nameof(AllowLogon), AllowLogon);
            // Group access settings are stored only in the full form; a partial form carries only
            // the sign-in switch.
            if (full)
            {
                Access.Serialize(XmlHelper.AppendElement(node.OwnerDocument, node, nameof(Access)));
            }
        }

        /// <summary>
        /// Десериализует параметры из XML
        /// </summary>
        /// <param name="node">Тег настроек</param>
        /// <param name="full">Полная конфигурация</param>
        public void Deserialize(XmlElement node, bool full)
        {
            AllowLogon = XmlHelper.TryGetAttributeBoolean(node, nameof(AllowLogon), AllowLogon);

            // Outside the full form, or with no Access element, the current access settings are
            // left as they are.
            if (full)
            {
                if (node.SelectSingleNode(nameof(Access)) is XmlElement node_access)
                {
                    Access.Deserialize(node_access);
                }
            }
        }
    }
}
