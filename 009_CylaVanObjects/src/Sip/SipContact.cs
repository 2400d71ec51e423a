using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Xml;
using CylaVan.Objects.ImportExport.Attributes;
using CylaVan.Objects.Properties;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Helpers;
using BelneLin.Network;

namespace CylaVan.Objects.Sip
{
    /// <summary>
    /// Контакт SIP
    /// </summary>
    public class SipContact : ObjectBase, ISaveableToDatabase, IEquatable<SipContact>
    {
        #region Constructors

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public SipContact()
        {
        }

        /// <summary>
        /// Конструктор контакта SIP из другого контакта.
        /// </summary>
        /// <param name="source">Контакт-источник свойств.</param>
        public SipContact(SipContact source) => Update(source);

        /// <summary>
        /// Конструктор контакта SIP из BinaryReader.
        /// </summary>
        /// <param name="reader">BinaryReader - источник свойств.</param>
        public SipContact(BinaryReader reader) => Deserialize(reader);

        /// <summary>
        /// Конструктор контакта SIP.
        /// </summary>
        /// <param name="sipId">Номер телефона.</param>
        /// <param name="name">Имя пользователя.</param>
        public SipContact(string sipId, string name)
        {
            SipId = sipId;
            Name = name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// SIP-идентификатор.
        /// </summary>
        [StringImportExport(nameof(Resources.UserExtension), 200, Unique = true, RequiredProperty = true)]
        [Display(Name = nameof(Resources.Prop_UserExtension), ResourceType = typeof(Resources))]
        public string SipId { get; set; } = string.Empty;

        /// <summary>
        /// Пароль для аутентификации.
        /// </summary>
        [PasswordImportExport(nameof(Resources.Password), 200)]
        public string Password { get; set; } = string.Empty;

        /// <summary>
        /// Имя абонента SIP.
        /// </summary>
        [StringImportExport(nameof(Resources.Name), 200, Unique = true)]
        public override string Name
        {
            get => base.Name;
            set => base.Name = value;
        }

        /// <summary>
        /// Псевдоним.
        /// </summary>
        [StringImportExport(nameof(Resources.DisplayName), 200, RequiredProperty = true)]
        [Display(Name = nameof(Resources.Prop_DisplayName), ResourceType = typeof(Resources))]
        public string Alias { get; set; } = string.Empty;

        /// <summary>
        /// Имя
        /// </summary>
        [StringImportExport(nameof(Resources.FirstName), 200)]
        public string FirstName { get; set; } = string.Empty;

        /// <summary>
        /// Фамилия
        /// </summary>
        [StringImportExport(nameof(Resources.LastName), 200)]
        public string LastName { get; set; } = string.Empty;

        /// <summary>
        /// Контакт SIP пустой.
        /// </summary>
        public bool IsEmpty => string.IsNullOrWhiteSpace(SipId) && string.IsNullOrWhiteSpace(Name);

        #endregion

        #region Telephony members

        /// <summary>
        /// Получить отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // The first non-blank of Alias, Name and SipId is returned, trimmed. For example,
                // Alias " ", Name " Bob " and SipId "101" give "Bob". The properties must not be
                // null, because Trim is called on each.
                if (!string.IsNullOrEmpty(Alias.Trim()))
                    return Alias.Trim();
                if (!string.IsNullOrEmpty(Name.Trim()))
                    return Name.Trim();
                if (!string.IsNullOrEmpty(SipId.Trim()))
                    return SipId.Trim();
                return string.Empty;
            }
        }

        /// <summary>
        /// Получить имя для вызова.
        /// </summary>
        public string CallName
        {
            get
            {
                // For calling, SipId wins over Name and Alias is never used. For example, SipId
                // "101" with Name "Bob" gives "101".
                if (!string.IsNullOrEmpty(SipId.Trim()))
                    return SipId.Trim();
                if (!string.IsNullOrEmpty(Name.Trim()))
                    return Name.Trim();
                return string.Empty;
            }
        }

        #endregion

        #region ObjectBase Members

        /// <summary>
        /// Тип объекта в базе данных.
        /// </summary>
        public override ObjectType ObjectType => ObjectType.SipContact;

        #endregion

        #region Object Members

        /// <summary>
        /// Сравнение абонента SIP с указанной строкой
        /// </summary>
        /// <param name="abonent">Строка для сравнения.</param>
        /// <returns>Строки равны - <c>True</c>; иначе <c>False</c>.</returns>
        public bool TestEquals(string abonent)
        {
            if (string.IsNullOrEmpty(abonent))
                return false;
            // SipId and Name are compared ignoring case under the invariant culture, but Alias is
            // compared under the current culture. An empty or null argument never matches.
            return SipId.Equals(abonent, StringComparison.InvariantCultureIgnoreCase)
                || Name.Equals(abonent, StringComparison.InvariantCultureIgnoreCase)
                || Alias.Equals(abonent, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Сравнение абонента SIP с указанной строкой
        /// </summary>
        /// <param name="abonent">Строка для сравнения.</param>
        /// <returns>Строки равны - <c>True</c>; иначе <c>False</c>.</returns>
        public bool TestEqualsById(string abonent)
        {
            if (string.IsNullOrEmpty(abonent))
                return false;
            return SipId.Equals(abonent, StringComparison.InvariantCultureIgnoreCase)
                || Name.Equals(abonent, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Проверка равенства идентификаторов строк.
        /// </summary>
        /// <param name="other">Сравниваемый контакт.</param>
        /// <returns>Контакты равны - <c>True</c>; иначе <c>False</c>.</returns>
        public bool TestEquals(SipContact other)
        {
            if (other == null)
                return false;

            // This checks whether any of this contact's SipId, Name or Alias matches any
            // identifier of the other contact, so it can report true even when the IDs differ. An
            // empty field is never used to match.
            return other.TestEquals(SipId)
                || other.TestEquals(Name)
                || other.TestEquals(Alias);
        }

        /// <summary>
        /// Проверка равенства идентификаторов строк.
        /// </summary>
        /// <param name="other">Сравниваемый контакт.</param>
        /// <returns>Контакты равны - <c>True</c>; иначе <c>False</c>.</returns>
        public bool TestEqualsById(SipContact other)
        {
            if (other == null)
                return false;

            // This is like TestEquals, but aliases are ignored on both sides.
            return other.TestEqualsById(SipId) || other.TestEqualsById(Name);
        }

        /// <summary>
        /// Проверка равенства по полям контакта.
        /// </summary>
        /// <param name="other">Сравниваемый контакт.</param>
        /// <returns>Контакты равны - <c>True</c>; иначе <c>False</c>.</returns>
        public bool Equals(SipContact other)
        {
            if (other == null)
                return false;

            // Field equality covers SipId, Name, Alias and Password, and is case sensitive. ID,
            // FirstName and LastName do not take part.
            return
                SipId == other.SipId
                && Name == other.Name
                && Alias == other.Alias
                && Password == other.Password;
        }

        public static bool Equals(SipContact contact1, SipContact contact2)
        {
            // Two nulls are equal. A null on only one side is not.
            if (contact1 == null && contact2 == null)
                return true;
            return contact1?.Equals(contact2) ?? false;
        }

        protected override bool EqualsByFields(IObjectBase<int> other)
        {
            if (other is SipContact otherUsrContact)
            {
                // Two unsaved contacts, both with ID 0, are matched by SipId or Name. Once either
                // has an ID, the base comparison decides.
                if (ID == 0 && other.ID == 0)
                    return TestEqualsById(otherUsrContact);
                else
                    return base.EqualsByFields(other);
            }

            return false;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Получить отображаемое имя вместо объектной формы объекта.
        /// </summary>
        /// <returns>Отображаемое имя.</returns>
        public override string ToString()
        {
            return DisplayName;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Сериализация свойств объекта в бинарный порок.
        /// </summary>
        /// <param name="writer">Источник свойств.</param>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                // Unlike SipProfile, the base fields are not written first. The fixed order is ID,
                // SipId, Name, Alias, password flag and password, FirstName, LastName, and
                // Deserialize mirrors it.
                writer.Write(ID);
                // BinaryWriter.Write(string) throws on null, so every string property must be
                // non-null here.
                writer.Write(SipId);
                writer.Write(Name);
                writer.Write(Alias);
                // The presence flag lets an empty password be stored without invoking the password
                // serializer. Deserialize restores an empty string when the flag is false.
                if (string.IsNullOrEmpty(Password))
                    writer.Write(false);
                else
                {
                    writer.Write(true);
                    serializePasword(writer, Password);
                }
                writer.Write(FirstName);
                writer.Write(LastName);
            }
        }

        /// <summary>
        /// Десериализация свойств объекта из бинарного порока.
        /// </summary>
        /// <param name="reader">Источник свойств.</param>
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = reader.ReadInt32();
                SipId = reader.ReadString();
                Name = reader.ReadString();
                Alias = reader.ReadString();
                if (reader.ReadBoolean())
                {
                    Password = deserializePassword(reader);
                }
                else
                    Password = string.Empty;
                FirstName = reader.ReadString();
                LastName = reader.ReadString();
            }
        }

        /// <summary>
        /// Сериализация пароля
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="password"></param>
        protected virtual void serializePasword(BinaryWriter writer, string password) => PasswordSerializer.Instance.Serialize(writer, password);

        /// <summary>
        /// Десериализация пароля
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual string deserializePassword(BinaryReader reader) => PasswordSerializer.Instance.Deserialize(reader);

        /// <summary>
        /// Добавление свойств в XMLузел.
        /// </summary>
        /// <param name="node">XMlузел для добавления.</param>
        public virtual void Serialize(XmlElement node)
        {
            using (LockManager.Lock(this))
            {
                node.SetAttribute("SipId", SipId);
                node.SetAttribute("Name", Name);
                // With no Crypter configured, the password is written as an empty string, so the
                // password is lost on the next load.
                var encPassword = Settings.Crypter?.Encrypt(Password) ?? string.Empty;
                node.SetAttribute("Password", encPassword);
                node.SetAttribute("Alias", Alias);
                node.SetAttribute("FirstName", FirstName);
                node.SetAttribute("LastName", LastName);
            }
        }

        /// <summary>
        /// Инициализацмя свойств объекта из XML-узла.
        /// </summary>
        /// <param name="node">XMl-узел источник данных.</param>
        public virtual void Deserialize(XmlElement node)
        {
            using (LockManager.Lock(this))
            {
                SipId = XmlHelper.GetAttributeValue(node, "SipId", string.Empty);
                Name = XmlHelper.GetAttributeValue(node, "Name", string.Empty);
                var encPasswrod = XmlHelper.GetAttributeValue(node, "Password", string.Empty);
                // The value is decrypted with the same Crypter used to encrypt it. With no
                // Crypter, the password loads as empty.
                var decPassword = Settings.Crypter?.Decrypt(encPasswrod) ?? string.Empty;
                Password = decPassword;
                Alias = XmlHelper.GetAttributeValue(node, "Alias", string.Empty);
                FirstName = XmlHelper.GetAttributeValue(node, "FirstName", string.Empty);
                LastName = XmlHelper.GetAttributeValue(node, "LastName", string.Empty);
            }
        }

        /// <summary>
        /// Добавление свойств в запрос к базе данных.
        /// </summary>
        /// <param name="cmd">Запрос к базе данных.</param>
        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                cmd.RemoveParameters();
                // The parameter names here have no "@" prefix, unlike SipProfile. They must match
                // the command text as written.
                cmd.AddParameter("id", ID);
                cmd.AddParameter("sipId", SipId);
                cmd.AddParameter("sipName", Name);
                var encPassword = Settings.Crypter?.Encrypt(Password) ?? string.Empty;
                cmd.AddParameter("password", encPassword);
                cmd.AddParameter("alias", Alias);
                cmd.AddParameter("firstName", FirstName);
                cmd.AddParameter("lastName", LastName);
            }
        }

        /// <summary>
        /// Инициализацмя свойств объекта из запроса к базе данных.
        /// </summary>
        /// <param name="reader">Запрос к базе данных.</param>
        public void Deserialize(System.Data.Common.DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                // GetString throws on a database NULL, so these columns must be non-null in the
                // row.
                SipId = reader.GetString(reader.GetOrdinal("sipId"));
                Name = reader.GetString(reader.GetOrdinal("sipName"));
                // The password column is optional in the result set. When it is absent, the
                // current Password is left unchanged rather than cleared.
                if(reader.HasColumn("password"))
                {
                    var encPassword = reader.GetString(reader.GetOrdinal("password"));
                    var decPassword = Settings.Crypter?.Decrypt(encPassword) ?? string.Empty;
                    Password = decPassword;
                }
                Alias = reader.GetString(reader.GetOrdinal("alias"));
                FirstName = reader.GetString(reader.GetOrdinal("firstName"));
                LastName = reader.GetString(reader.GetOrdinal("lastName"));
            }
        }

        #endregion
    }
}
