/*
 * Holds the settings for reaching a SQL Server database and converts them to and from two forms: a
 * connection string and XML elements. The ConnectionString getter writes text that
 * initFromConnectionString reads back through getValue. escapeValue and the quoted branch of
 * getValue agree on doubled single quotes. Save and Load write and read child elements of a
 * caller-supplied node, passing the password through the injected crypter, and keep credentials
 * only for SQL login. Only the first two constructors set the server type.
 */
using BelneLin.Common;
using System;
using System.Xml;

namespace BelneLin.Database
{
    public class DbProperties : IDbProperties
    {
        #region Constants

        private const string C_SERVER = "Server";
        private const string C_DATABASE = "Database";
        private const string C_INTEGRATED_SECURITY = "Integrated Security";
        private const string C_USER = "User ID";
        private const string C_PASSWORD = "Password";
        private const string C_TIMEOUT = "Connection Timeout";
        private const string C_FALSE = "false";
        private const string C_TRUE = "true";

        /// <summary>
        /// Text values are quoted with single quotes, with embedded quotes doubled, so getValue reads
        /// the quoted text back whole.
        /// </summary>
        private const string MSSQL_CNT_STRING = "User ID='{0}';Password='{1}';Database='{2}';Server='{3}';Integrated Security={4};Connection Timeout={5};";

        #endregion

        #region Initialization

        private readonly ICrypter m_crypter;
        private readonly ServerType m_serverType;

        /// <summary>
        /// Field initializers run before this body, so the given name replaces the configured
        /// default database name; server and login keep their defaults.
        /// </summary>
        public DbProperties(ICrypter crypter, ServerType serverType, string defaultDbName)
        {
            m_crypter = crypter;
            m_serverType = serverType;
            m_database = defaultDbName;
        }
        public DbProperties(ICrypter crypter, ServerType serverType)
        {
            m_crypter = crypter;
            m_serverType = serverType;
        }

        /// <summary>
        /// The server type is never assigned here, so it stays at the enum's default value; a null
        /// or empty string leaves every field at its initial default.
        /// </summary>
        public DbProperties(ICrypter crypter, string connectionString)
        {
            m_crypter = crypter;
            if (!string.IsNullOrEmpty(connectionString))
            {
                initFromConnectionString(connectionString);
            }
        }

        #endregion

        #region Fields

        private string m_server = @"(local)\SQLEXPRESS";
        private string m_username = string.Empty;
        private string m_password = string.Empty;
        /// <summary>
        /// The first constructor overrides this default database name.
        /// </summary>
        private string m_database = GALVETIX.Description.Config.DatabaseDefaultName;
        private LoginType m_loginType = LoginType.Windows;
        private int m_connectionTimeout = 15; //default is 15 sek

        #endregion

        #region IDbProperties

        public string Server
        {
            get { return m_server; }
            set { m_server = value; }
        }

        public string Username
        {
            get { return m_username; }
            set { m_username = value; }
        }

        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public string Database
        {
            get { return m_database; }
            set { m_database = value; }
        }

        public LoginType LoginType
        {
            get { return m_loginType; }
            set { m_loginType = value; }
        }

        public int ConnectionTimeout
        {
            get { return m_connectionTimeout; }
            set { m_connectionTimeout = value; }
        }

        /// <summary>
        /// Fixed at 15; initFromConnectionString falls back to it for a zero or unparsable timeout,
        /// and Load passes it to XmlHelper.TryGetInt as the fallback.
        /// </summary>
        public int DefaultConnectionTimeout
        {
            get { return 15; }
        }

        public ICrypter Crypter
        {
            get { return m_crypter; }
        }

        public string ConnectionString
        {
            get
            {
                // Keys are written in a fixed order; SQL login gives Integrated Security=false and
                // Windows login gives true. Text values pass through escapeValue, so a server
                // named O'Brien becomes Server='O''Brien', while the timeout is written bare, e.g.
                // Connection Timeout=15.
                return string.Format(MSSQL_CNT_STRING,
                    escapeValue(m_username),
                    escapeValue(m_password),
                    escapeValue(m_database),
                    escapeValue(m_server),
                    m_loginType == LoginType.SQL?C_FALSE: C_TRUE,
                    m_connectionTimeout);
            }
        }

        public ServerType ServerType
        {
            get {return m_serverType;}
        }
        #endregion

        #region Methods

        private static string escapeValue(string value)
        {
            // Null becomes an empty string; each single quote is doubled so it can sit inside a
            // quoted value.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        private void initFromConnectionString(string connectionString)
        {
            // Each key is looked up on its own, and a missing key yields an empty string, so these
            // fields become empty rather than keeping their defaults.
            m_server = getValue(connectionString,C_SERVER);
            m_database = getValue(connectionString,C_DATABASE);
            m_username = getValue(connectionString,C_USER);
            m_password = getValue(connectionString,C_PASSWORD);
            string connectionTimeout = getValue(connectionString, C_TIMEOUT);
            // TryParse writes 0 on failure, so a missing or non-numeric timeout and an explicit 0
            // all end up as 15; 'Connection Timeout=30;' gives 30, and negative numbers are kept.
            m_connectionTimeout = 0;
            int.TryParse(connectionTimeout, out m_connectionTimeout);
            if (m_connectionTimeout == 0)
                m_connectionTimeout = DefaultConnectionTimeout;

            // Only the exact lowercase text true selects Windows login; any other value, or a
            // missing key, selects SQL login.
            if (getValue(connectionString, C_INTEGRATED_SECURITY) == C_TRUE)
            {
                m_loginType = LoginType.Windows;
            }
            else
            {
                m_loginType = LoginType.SQL;
            }
        }

        /// <summary>
        /// Returns a single-quoted value unquoted, otherwise the text between the key and the next
        /// ';', trimmed; a missing key or a value with no trailing ';' yields an empty string.
        /// </summary>
        private string getValue(string connectionString, string fieldName)
        {
            string result = string.Empty;

            // Case-sensitive search that takes the first occurrence of the key anywhere in the
            // string.
            int startInd = connectionString.IndexOf(fieldName);
            if (startInd != -1)
            {
                startInd += fieldName.Length;
                int valueInd = startInd;
                // Skips spaces and '=' so valueInd lands on the first character of the value.
                while (valueInd < connectionString.Length && (connectionString[valueInd] == ' ' || connectionString[valueInd] == '='))
                    valueInd++;
                if (valueInd < connectionString.Length && connectionString[valueInd] == '\'')
                {
                    int closeInd = valueInd + 1;
                    // Steps over each doubled-quote pair to find the closing quote; e.g.
                    // Password='a''b'; stops at the quote before ';' and the Replace turns a''b
                    // into a'b.
                    while ((closeInd = connectionString.IndexOf('\'', closeInd)) != -1 && closeInd + 1 < connectionString.Length && connectionString[closeInd + 1] == '\'')
                        closeInd += 2;
                    // An unterminated quote leaves closeInd at -1 and falls through to the plain
                    // ';' search.
                    if (closeInd != -1)
                        return connectionString.Substring(valueInd + 1, closeInd - valueInd - 1).Replace("''", "'");
                }
                // The substring starts right after the key, so it still holds '=' and spaces,
                // which Trim strips along with stray quotes.
                int endInd = connectionString.IndexOf(";", startInd);
                if (endInd != -1)
                {
                    result = connectionString.Substring(startInd, endInd-startInd);
                    result = result.Trim(" ='".ToCharArray());
                }
            }
            return result;
        }

        /// <summary>
        /// The element names ConnectionTimeout and Username differ from the connection-string keys,
        /// and Load reads the same names. Under Windows login no username or password is written.
        /// </summary>
        public void Save(XmlDocument config, XmlElement rootNode)
        {
            XmlHelper.AppendElement(config, rootNode, C_SERVER, m_server);
            XmlHelper.AppendElement(config, rootNode, C_DATABASE, m_database);
            XmlHelper.AppendElement(config, rootNode, "ConnectionTimeout", m_connectionTimeout);
            if (m_loginType == LoginType.SQL)
            {
                XmlHelper.AppendElement(config, rootNode, "LoginType", "SQL");
                XmlHelper.AppendElement(config, rootNode, "Username", m_username);
                XmlHelper.AppendElement(config, rootNode, C_PASSWORD, m_crypter.Encrypt(m_password, null));
            }
            else
            {
                XmlHelper.AppendElement(config, rootNode, "LoginType", "Windows");
            }
        }

        public void Load(XmlNode rootNode)
        {
            m_server = XmlHelper.GetElementValue(rootNode, C_SERVER);
            m_database = XmlHelper.GetElementValue(rootNode, C_DATABASE);
            m_connectionTimeout = XmlHelper.TryGetInt(rootNode, "ConnectionTimeout", DefaultConnectionTimeout);
            // LoginType is compared case-insensitively; any value other than SQL means Windows,
            // and then username and password keep whatever values they already had.
            if (XmlHelper.GetElementValue(rootNode, "LoginType").ToUpper() == "SQL")
            {
                m_loginType = LoginType.SQL;
                m_username = XmlHelper.GetElementValue(rootNode, "Username");
                // Mirrors the Encrypt call in Save, with null as the second argument as well.
                m_password = m_crypter.Decrypt(XmlHelper.GetElementValue(rootNode, C_PASSWORD), null);
            }
            else
            {
                m_loginType = LoginType.Windows;
            }
        }

        #endregion
    }
}
