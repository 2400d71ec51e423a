/*
 * Holds one saved server connection profile (identity type, login, optional password, console
 * type, config folder and a list of ServerParameters) and stores it as attributes and a Servers
 * child element on an XmlElement. Serialize writes format version 3. Deserialize reads the Version
 * attribute and hands off to one of three readers, which differ in how they treat the password and
 * the identity type. ServerHost and ServerPort are not stored here; they read and write the
 * lowest-Order entry of the shared servers list. Update and GetCopy give a profile whose servers
 * list holds new ServerParameters objects.
 */
using GALVETIX.Common.Helpers;
using BelneLin.Common;
using BelneLin.Network;
using BelneLin.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace CylaVan.ClientAPI.UpgradeClient
{
    /// <summary>
    /// Параметры подключения к серверу
    /// </summary>
    public class ConnectionParameters
    {
        /// <summary>
        /// Format version written by Serialize; Deserialize handles only 1, 2 and 3, so a new
        /// format needs a matching case there.
        /// </summary>
        private int m_Version { get { return 3; } }


        #region Готовые параметры

        private bool m_savePassword;

        #endregion
        #region Params settings

        /// <summary>
        /// Starts empty, but the constructor replaces it with a new Guid, so each fresh instance
        /// has a distinct UID until Update or a reader overwrites it.
        /// </summary>
        private Guid m_uid = Guid.Empty;
        /// <summary>
        /// Unique ID
        /// </summary>
        public Guid UID { get => m_uid; set => m_uid = value; }



        private string m_name = String.Empty;
        /// <summary>
        /// Название подключения
        /// </summary>
        public string Name { get => m_name; set => m_name = value; }

        /// <summary>
        /// TypeIdentity
        /// </summary>
        public IdentityType TypeIdentity { get; set; }

        /// <summary>
        /// Projection of TypeIdentity onto AuthMethods. Reading maps unknown identity types to
        /// RalreNexIdentity; writing an unmapped AuthMethods value leaves TypeIdentity unchanged.
        /// </summary>
        public AuthMethods LoginType
        {
            get
            {
                switch (TypeIdentity)
                {
                    case IdentityType.RalreNex:
                        return AuthMethods.RalreNexIdentity;
                    case IdentityType.Windows:
                        return AuthMethods.WindowsIdentity;
                    case IdentityType.Azure:
                        return AuthMethods.AzureIdentity;
                    default:
                        return AuthMethods.RalreNexIdentity;
                }
            }
            set
            {
                switch (value)
                {
                    case AuthMethods.RalreNexIdentity:
                        TypeIdentity = IdentityType.RalreNex;
                        break;
                    case AuthMethods.WindowsIdentity:
                        TypeIdentity = IdentityType.Windows;
                        break;
                    case AuthMethods.AzureIdentity:
                        TypeIdentity = IdentityType.Azure;
                        break;
                }
            }
        }

        /// <summary>
        /// Default login for a new profile; DeserializeV3 replaces it with an empty string whenever
        /// the identity type is not RalreNex.
        /// </summary>
        private string m_login = "admin";
        /// <summary>
        /// Логин
        /// </summary>
        public string Login { get => m_login; set => m_login = value; }

        /// <summary>
        /// Held as plain text in memory; Serialize writes it encrypted through Crypter only when
        /// SavePassword is true and writes an empty attribute otherwise.
        /// </summary>
        private string m_password = "";
        /// <summary>
        /// Пароль
        /// </summary>
        public string Password { get => m_password; set => m_password = value; }

        /// <summary>
        /// Сохранить пароль
        /// </summary>
        public bool SavePassword { get => m_savePassword; set => m_savePassword = value; }

        /// <summary>
        /// Адрес сервера
        /// </summary>
        public string ServerHost 
        {
            // Sorts a copy of the list by Order and takes the first entry. OrderBy is stable, so
            // when entries share an Order value (for example both 1) the earlier one in the list
            // wins. An empty list yields an empty string.
            get
            {
                if (m_serversList.Count > 0)
                {
                    return m_serversList.OrderBy(n => n.Order).ToList()[0].ServerHost;
                }
                return "";
            }
            // The sorted list is new, but its items are the same ServerParameters objects, so
            // assigning through [0] changes the entry held in m_serversList. With an empty list
            // the value is discarded.
            set
            {
                if (m_serversList.Count > 0)
                {
                    m_serversList.OrderBy(n => n.Order).ToList()[0].ServerHost = value;
                }
            }
        }

        public int ServerPort
        {
            get
            {
                if (m_serversList.Count > 0)
                {
                    return m_serversList.OrderBy(n => n.Order).ToList()[0].ServerPort;
                }
                // Fallback when no server entry exists, equal to the default port of a new
                // ServerParameters.
                return 4021;
            }
            set
            {
                if (m_serversList.Count > 0)
                {
                    m_serversList.OrderBy(n => n.Order).ToList()[0].ServerPort = value;
                }
            }
        }

        private ConsoleApplicationType m_consoleType = ConsoleApplicationType.RalreNexOne;
        /// <summary>
        /// Тип консоли
        /// </summary>
        public ConsoleApplicationType ConsoleType { get => m_consoleType; set => m_consoleType= value; }

        private string m_configFolder = "";
        /// <summary>
        /// Папка конфигурации
        /// </summary>
        public string ConfigFolder { get => m_configFolder; set => m_configFolder = value; }

        /// <summary>
        /// Has no setter, so callers change this one list in place; ServerHost, ServerPort,
        /// Serialize and every reader work on the same instance.
        /// </summary>
        private List<ServerParameters> m_serversList = new List<ServerParameters>();
        /// <summary>
        /// Список серверов
        /// </summary>
        public List<ServerParameters> ServersList => m_serversList;


        #endregion

        #region Ctor

        /// <summary>
        /// Объект параметров подключения
        /// </summary>
        public ConnectionParameters()
        {
            m_uid = Guid.NewGuid();
        }
        #endregion

        #region Methods

        #region Serialization

        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="node"></param>
        public void Serialize(XmlElement node)
        {
            // Attributes go on the element the caller passes in, and that element's OwnerDocument
            // is used to create the nodes.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Version", m_Version.ToString());

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "UID", UID.ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Name", Name);
            // Stored as the enum's integer value; DeserializeV3 casts it back and reads a missing
            // attribute as 0.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "IdentityType", (int)TypeIdentity);

            // Login is stored only for RalreNex identities; DeserializeV3 clears it for any other
            // type.
            if (TypeIdentity == IdentityType.RalreNex)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Login", Login);
            }

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "SavePassword", SavePassword);

            // Only the encrypted form reaches the XML; the version 2 and 3 readers decrypt any
            // non-empty Password attribute, so an empty attribute reads back as no password.
            if (SavePassword)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Password", Crypter.Instance.Encrypt(Password));
            }
            else
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Password", string.Empty);
            }

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConsoleType", (int)ConsoleType);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigFolder", ConfigFolder);

            // The Servers element is left out for an empty list; the readers clear the list first,
            // so a missing Servers element reads back as an empty list.
            if (m_serversList.Count > 0)
            {
                XmlElement sNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Servers");
                foreach (var srv in m_serversList)
                {
                    XmlElement sNode1 = XmlHelper.AppendElement(sNode.OwnerDocument, sNode, "Server");
                    srv.Serialize(sNode1);
                }
            }
        }

        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="node"></param>
        public void Deserialize(XmlElement node)
        {
            // A missing Version attribute counts as format 1. Int32.Parse throws on non-numeric
            // text, and an unknown number falls to the default case, which leaves every field as
            // it was.
            int version = Int32.Parse(XmlHelper.GetAttributeValue(node, "Version", "1"));

            switch (version)
            {
                case 1:
                    DeserializeV1(node);
                    break;
                case 2:
                    DeserializeV2(node);
                    break;
                case 3:
                    DeserializeV3(node);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads format 1, which carries no IdentityType, so TypeIdentity keeps its current value;
        /// the Password attribute is taken as stored, without decryption.
        /// </summary>
        public void DeserializeV1(XmlElement node)
        {
            m_uid = Guid.Parse(XmlHelper.GetAttributeValue(node, "UID"));
            m_name = XmlHelper.GetAttributeValue(node, "Name");

            m_login = XmlHelper.GetAttributeValue(node, "Login");
            // Convert.ToBoolean ignores case, so this "True" default and the "true" default of the
            // later readers parse the same.
            m_savePassword = Convert.ToBoolean(XmlHelper.GetAttributeValue(node, "SavePassword", "True"));
            m_password = XmlHelper.GetAttributeValue(node, "Password");

            int type = 0;
            // TryParse writes 0 to type when the text is not a number, so an unparsable
            // ConsoleType gives the same enum value 0 as a missing one.
            Int32.TryParse(XmlHelper.GetAttributeValue(node, "ConsoleType", type.ToString()), out type);
            m_consoleType = (ConsoleApplicationType)type;
            m_configFolder = XmlHelper.GetAttributeValue(node, "ConfigFolder");

            // Cleared first so that reading into an existing object replaces its servers instead
            // of appending to them.
            m_serversList.Clear();

            // Only Server elements directly under Servers are read; each becomes a new
            // ServerParameters filled by its own versioned Deserialize.
            if (node.SelectSingleNode("Servers") is XmlElement sNode)
            {
                var servers = sNode.SelectNodes("Server");
                foreach (XmlNode n in servers)
                {
                    if (n is XmlElement n1)
                    {
                        var item = new ServerParameters();
                        item.Deserialize(n1 as XmlElement);
                        m_serversList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Same as format 1, except that a non-empty Password is decrypted through Crypter;
        /// IdentityType is still not read.
        /// </summary>
        public void DeserializeV2(XmlElement node)
        {
            m_uid = Guid.Parse(XmlHelper.GetAttributeValue(node, "UID"));
            m_name = XmlHelper.GetAttributeValue(node, "Name");

            m_login = XmlHelper.GetAttributeValue(node, "Login");
            m_savePassword = Convert.ToBoolean(XmlHelper.GetAttributeValue(node, "SavePassword", "true"));
            m_password = XmlHelper.GetAttributeValue(node, "Password");
            if (m_password != string.Empty)
            {
                m_password = Crypter.Instance.Decrypt(m_password);
            }

            int type = 0;
            Int32.TryParse(XmlHelper.GetAttributeValue(node, "ConsoleType", type.ToString()), out type);
            m_consoleType = (ConsoleApplicationType)type;
            m_configFolder = XmlHelper.GetAttributeValue(node, "ConfigFolder");

            m_serversList.Clear();

            if (node.SelectSingleNode("Servers") is XmlElement sNode)
            {
                var servers = sNode.SelectNodes("Server");
                foreach (XmlNode n in servers)
                {
                    if (n is XmlElement n1)
                    {
                        var item = new ServerParameters();
                        item.Deserialize(n1 as XmlElement);
                        m_serversList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Adds IdentityType to format 2; Login is read only for RalreNex, the only identity type
        /// Serialize writes it for.
        /// </summary>
        public void DeserializeV3(System.Xml.XmlElement node)
        {
            m_uid = Guid.Parse(XmlHelper.GetAttributeValue(node, "UID"));
            m_name = XmlHelper.GetAttributeValue(node, "Name");

            int identityType = 0;
            // A missing or non-numeric IdentityType gives 0. The cast does not check that the
            // number is a defined IdentityType, and LoginType reads any value other than RalreNex,
            // Windows or Azure as RalreNexIdentity.
            Int32.TryParse(XmlHelper.GetAttributeValue(node, "IdentityType", identityType.ToString()), out identityType);
            TypeIdentity = (IdentityType)identityType;

            if (TypeIdentity == IdentityType.RalreNex)
            {
                m_login = XmlHelper.GetAttributeValue(node, "Login");
            }
            else
            {
                m_login = "";
            }


            m_savePassword = Convert.ToBoolean(XmlHelper.GetAttributeValue(node, "SavePassword", "true"));
            m_password = XmlHelper.GetAttributeValue(node, "Password");
            if (m_password != string.Empty)
            {
                m_password = Crypter.Instance.Decrypt(m_password);
            }

            int type = 0;
            Int32.TryParse(XmlHelper.GetAttributeValue(node, "ConsoleType", type.ToString()), out type);
            m_consoleType = (ConsoleApplicationType)type;
            m_configFolder = XmlHelper.GetAttributeValue(node, "ConfigFolder");

            m_serversList.Clear();

            if (node.SelectSingleNode("Servers") is XmlElement sNode)
            {
                var servers = sNode.SelectNodes("Server");
                foreach (XmlNode n in servers)
                {
                    if (n is XmlElement n1)
                    {
                        var item = new ServerParameters();
                        item.Deserialize(n1 as XmlElement);
                        m_serversList.Add(item);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies every stored field from source, UID included, so the target becomes the same
        /// profile. The servers are replaced with copies from GetCopy, so later edits to one
        /// object's servers leave the other alone. LoginType needs no copying because it is derived
        /// from TypeIdentity.
        /// </summary>
        public void Update(ConnectionParameters source)
        {
            UID = source.UID;
            Name = source.Name;
            TypeIdentity = source.TypeIdentity;
            Login = source.Login;
            Password = source.Password;
            SavePassword = source.SavePassword;
            ConsoleType = source.ConsoleType;
            ConfigFolder = source.ConfigFolder;

            ServersList.Clear();
            foreach (var item in source.ServersList)
            {
                ServersList.Add(item.GetCopy());
            }
        }

        /// <summary>
        /// The constructor's new Guid is overwritten by Update, so the copy keeps the source's UID.
        /// </summary>
        public ConnectionParameters GetCopy()
        {
            var connParams = new ConnectionParameters();
            connParams.Update(this);
            return connParams;
        }

        /// <summary>
        /// When Name is blank or whitespace, falls back to the host of the lowest-Order server,
        /// which is an empty string if there are no servers.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                return ServerHost;
            }
            return Name;
        }
        #endregion
    }
}
