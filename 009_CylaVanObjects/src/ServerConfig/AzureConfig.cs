/*
 * Holds Azure Active Directory sign-on settings: the tenant, a confidential Web API application
 * with its scope and secret, three public client applications, and a nested AccessConfig.
 * Serialize and Deserialize take a `full` flag. When it is false, only AllowLogon, Tenant and the
 * Api data are handled, and the clients and Access are left out. Deserialize accepts two layouts:
 * the current one with child elements, and an older one with attributes on the settings element,
 * each of which is turned into a principal. The secret is encrypted through PasswordSerializer
 * when written and decrypted when read, so the property holds it unencrypted. GetApiCredentials
 * builds Web API credentials from the tenant Id, the Api Id and the secret.
 */
using System.Xml;

using BelneLin.Common;
using BelneLin.Network;
using BelneLin.Security;

namespace CylaVan.Objects.ServerConfig
{
    /// <summary>
    /// Параметры авторизации Azure Active Directory
    /// </summary>
    public class AzureConfig : System.IEquatable<AzureConfig>
    {
        /// <summary>
        /// Константа для публикации замаскированного секрета конфиденциального приложения
        /// </summary>
        public const string C_FAKE_SECRET = "EF944994-033D-47A0-9834-F9D0C3B9B27F";

        /// <summary>
        /// Разрешить использование аутентификации с помощью Azure Active Directory
        /// </summary>
        public bool AllowLogon { get; set; } = true;

        /// <summary>
        /// Параметры идентификации арендатора AAD
        /// </summary>
        public SystemPrincipalInfo? Tenant { get; set; }

        /// <summary>
        /// Параметры конфиденциального приложения по протоколу OAuth 2.0 для Web API
        /// </summary>
        public SystemPrincipalInfo? Api { get; set; }

        /// <summary>
        /// Область видимости API, через которую формируются разрешения принадлежности группам безопасности
        /// </summary>
        public string ApiScope { get; set; } = string.Empty;

        /// <summary>
        /// Секрект конфиденциального приложения для Web API (шифруется только для публикации)
        /// </summary>
        public string ApiSecret { get; set; } = string.Empty;

        /// <summary>
        /// Параметры открытого клиентского приложения для диспетчерских ПК
        /// </summary>
        public SystemPrincipalInfo? ClientDispatcher { get; set; }

        /// <summary>
        /// Параметры открытого клиентского приложения для мобильных радиостанций
        /// </summary>
        public SystemPrincipalInfo? ClientMobile { get; set; }

        /// <summary>
        /// Параметры открытого клиентского приложения для SOS устройств
        /// </summary>
        public SystemPrincipalInfo? ClientSos { get; set; }
        
        /// <summary>
        /// Параметры разграничения доступа
        /// </summary>
        public AccessConfig Access { get; } = new AccessConfig();

        /// <summary>
        /// Возвращает параметры входа для Web API
        /// </summary>
        public AuthApiCredentialsAzure GetApiCredentials()
        {
            // A missing Tenant or Api yields an empty-string Id rather than null.
            return new AuthApiCredentialsAzure(
                Tenant?.Id ?? string.Empty,
                Api?.Id ?? string.Empty,
                ApiSecret
                );
        }

        /// <summary>
        /// Копирование данных из заданного объекта
        /// </summary>
        public void Update(AzureConfig source)
        {
            // Principals are rebuilt as new objects and strings are assigned directly. Access is
            // get-only, so it is updated in place through AccessConfig.Update.
            AllowLogon = source.AllowLogon;
            Tenant = source.Tenant == null ? null : new SystemPrincipalInfo(source.Tenant);
            Api = source.Api == null ? null : new SystemPrincipalInfo(source.Api);
            ApiScope = source.ApiScope;
            ApiSecret = source.ApiSecret;
            ClientDispatcher = source.ClientDispatcher == null ? null : new SystemPrincipalInfo(source.ClientDispatcher);
            ClientMobile = source.ClientMobile == null ? null : new SystemPrincipalInfo(source.ClientMobile);
            ClientSos = source.ClientSos == null ? null : new SystemPrincipalInfo(source.ClientSos);

            Access.Update(source.Access);
        }

        /// <summary>
        /// Сравнивает данные с объектом source на идентичность
        /// </summary>
        public bool Equals(AzureConfig? other)
        {
            // Principals are compared by Id only. The secret is compared in its unencrypted form.
            // Access uses AccessConfig.Equals, which ignores group order.
            return AllowLogon == other.AllowLogon
                    && Tenant?.Id == other.Tenant?.Id
                    && Api?.Id == other.Api?.Id
                    && ApiScope == other.ApiScope
                    && ApiSecret == other.ApiSecret
                    && ClientDispatcher?.Id == other.ClientDispatcher?.Id
                    && ClientMobile?.Id == other.ClientMobile?.Id
                    && ClientSos?.Id == other.ClientSos?.Id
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
            if (Tenant != null)
            {
                Tenant.Serialize(XmlHelper.AppendElement(node.OwnerDocument, node, nameof(Tenant)));
            }
            // Scope and Secret are attributes of the Api element, so they are not written when Api
            // is null. Reading such XML back takes the older-layout branch in Deserialize.
            if (Api != null)
            {
                XmlElement node_api = XmlHelper.AppendElement(node.OwnerDocument, node, nameof(Api));
                Api.Serialize(node_api);
                XmlHelper.AppendAttribute(node.OwnerDocument, node_api, "Scope", ApiScope);
                // Only the XML copy of the secret is encrypted. Deserialize decrypts it through
                // the same PasswordSerializer instance.
                XmlHelper.AppendAttribute(node.OwnerDocument, node_api, "Secret", PasswordSerializer.Instance.Encrypt(ApiSecret));
            }
            // The client applications and the access rules are written only in the full form.
            if (full)
            {
                XmlElement node_client = XmlHelper.AppendElement(node.OwnerDocument, node, "Clients");
                if (ClientDispatcher != null)
                {
                    // Substring removes the "Client" prefix: "ClientDispatcher" becomes
                    // "Dispatcher", so the elements are Clients/Dispatcher, Clients/Mobile and
                    // Clients/Sos. Deserialize looks them up with the same names.
                    ClientDispatcher.Serialize(XmlHelper.AppendElement(node.OwnerDocument, node_client, nameof(ClientDispatcher).Substring("Client".Length)));
                }
                if (ClientMobile != null)
                {
                    ClientMobile.Serialize(XmlHelper.AppendElement(node.OwnerDocument, node_client, nameof(ClientMobile).Substring("Client".Length)));
                }
                if (ClientSos != null)
                {
                    ClientSos.Serialize(XmlHelper.AppendElement(node.OwnerDocument, node_client, nameof(ClientSos).Substring("Client".Length)));
                }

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

            // The Tenant child element is tried first, then the older "TenantId" attribute on the
            // settings element.
            Tenant = deserializeClient(node, nameof(Tenant));
            if (Tenant == null)
            {
                Tenant = deserializeClientObsolete(node, "TenantId");
            }
            // The presence of an Api element selects the current layout; without it, the Id, scope
            // and secret are read from attributes of the settings element.
            if (node.SelectSingleNode("Api") != null)
            {
                Api = deserializeClient(node, nameof(Api));
                // In this branch a missing Scope becomes an empty string. In the older-layout
                // branch the current ApiScope is the fallback instead.
                ApiScope = XmlHelper.GetAttributeValue(node.SelectSingleNode("Api"), "Scope", string.Empty);
                ApiSecret = PasswordSerializer.Instance.Decrypt(XmlHelper.GetAttributeValue(node.SelectSingleNode("Api"), "Secret", string.Empty));
            } else
            {
                Api = deserializeClientObsolete(node, "ApiId");
                ApiScope = XmlHelper.GetAttributeValue(node, nameof(ApiScope), ApiScope);
                ApiSecret = PasswordSerializer.Instance.Decrypt(XmlHelper.GetAttributeValue(node, nameof(ApiSecret), string.Empty));
            }

            // When `full` is false, the clients and Access keep whatever values they already had.
            if (full)
            {
                // When a Clients element exists, a missing child sets that client to null. Only
                // when Clients is absent are the older attributes read.
                if (node.SelectSingleNode("Clients") is XmlElement node_clients)
                {
                    ClientDispatcher = deserializeClient(node_clients, nameof(ClientDispatcher).Substring("Client".Length));
                    ClientMobile = deserializeClient(node_clients, nameof(ClientMobile).Substring("Client".Length));
                    ClientSos = deserializeClient(node_clients, nameof(ClientSos).Substring("Client".Length));
                } else
                {
                    ClientDispatcher = deserializeClientObsolete(node, "ClientDispatcherId");
                    ClientMobile = deserializeClientObsolete(node, "ClientMobileId");
                    ClientSos = deserializeClientObsolete(node, "ClientSosId");
                }
                // A missing Access element leaves Access unchanged rather than reset.
                if (node.SelectSingleNode(nameof(Access)) is XmlElement node_access)
                {
                    Access.Deserialize(node_access);
                }
            }
        }

        /// <summary>
        /// Returns null when `node` has no child element with the given name. Otherwise it returns
        /// a new principal read from that element.
        /// </summary>
        SystemPrincipalInfo? deserializeClient(XmlElement node, string name)
        {
            if (node.SelectSingleNode(name) is XmlElement node_client)
            {
                var client = new SystemPrincipalInfo();
                client.Deserialize(node_client);
                return client;
            } else
            {
                return null;
            }
        }
        SystemPrincipalInfo? deserializeClientObsolete(XmlElement node, string name)
        {
            var guid = XmlHelper.GetAttributeValue(node, name, string.Empty);
            // A missing or whitespace-only attribute gives null; otherwise a principal is built
            // from the attribute text alone, with true and two empty strings as the other
            // arguments.
            return string.IsNullOrWhiteSpace(guid) ? null : new(true, guid, string.Empty, string.Empty);
        }
    }
}
