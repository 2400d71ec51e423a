/*
 * Stores an email profile as a list of addresses, with a comma-joined display string that is
 * rebuilt only when the profile is read from binary. Binary serialization writes the base profile
 * data, then the ID, then the address count and each address, and reading consumes the same
 * sequence. XML serialization nests each address in an Email element under Root/Emails. The
 * collection class fills itself from one stored-procedure call, asking the profile factory to
 * build each row and wrapping the load in BeginMuchChanges/EndMuchChanges.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BelneLin.Common;
using System.Data.Common;

namespace CylaVan.Objects.Profiles.EmailProfiles
{
    public class EmailProfile : BaseProfile
    {
        #region Private members

        /// <summary>
        /// Holds the addresses in order; the binary and XML writers emit them in this list order.
        /// </summary>
        private List<String> data = new List<String>();

        /// <summary>
        /// Display form of the list, such as "a, b"; it is rebuilt by the binary Deserialize and
        /// otherwise changes only through SEmail.
        /// </summary>
        private String sdata = String.Empty;
        #endregion Private members

        #region Constructors

        public EmailProfile() { }
        public EmailProfile(DbDataReader reader)
        {
            Deserialize(reader);
        }
        public EmailProfile(BinaryReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// Sets only the ID, leaving the address list empty.
        /// </summary>
        public EmailProfile(int epId)
        {
            ID = epId;
        }

        public EmailProfile(EmailProfile emailprofile)
        {
            Update(emailprofile);
        }
        #endregion Constructors

        #region Properties

        public List<string> Email
        {
            get { return data; }
            set { data = value; }
        }

        public string SEmail
        {
            get { return sdata; }
            set { sdata = value; }
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.EmailProfile; }
        }
        #endregion

        #region Protected методы

        protected override bool EqualsByFields(IObjectBase<Int32> other)
        {
            // Two email profiles count as equal when their names match, whatever their addresses;
            // GetHashCode hashes the same Name, so equal profiles hash alike.
            if (other is EmailProfile)
                return (other as EmailProfile).Name == Name;
            return base.EqualsByFields(other);
        }
        #endregion Protected методы

        #region Public methods

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        /// <summary>
        /// Вывод на печать Name профиля почты
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // The ID goes after the base data, so the binary Deserialize must read it at the same
            // point.
            writer.Write(ID);
            writer.Write(data.Count);
            foreach (var i in data)
            {
                writer.Write(i);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            ID = reader.ReadInt32();
            // Clearing first means reading into an existing object replaces its addresses rather
            // than appending to them.
            data.Clear();
            var count = reader.ReadInt32();
            sdata = string.Empty;
            for (int i = 0; i < count; i++)
            {
                data.Add(reader.ReadString());
                // Each address is followed by ", ", so for "a" and "b" the loop builds "a, b, ".
                sdata += data[i] + ", ";
            }
            // Trim drops the trailing space and TrimEnd drops the comma, so "a, b, " becomes "a,
            // b"; a count of zero leaves an empty string.
            sdata = sdata.Trim().TrimEnd(',');
        }

        protected override string serializeXml()
        {
            XElement xElementRoot = new XElement("Root");
            XElement xElementEmails = new XElement("Emails");
            xElementRoot.Add(xElementEmails);
            foreach (var i in data)
            {
                xElementEmails.Add(new XElement("Email", i));
            }
            return xElementRoot.ToString();
        }

        protected override void deserializeXml(string element)
        {
            // Takes every descendant node that is not an element, which in the Root/Emails/Email
            // shape means the text inside each Email; element names are not checked, and entries
            // are appended to the current list.
            foreach (var i in XElement.Parse(element).DescendantNodes().Select(node => node).Where(e => !(e is XElement)))
            {
                XText text = i as XText;
                if (text != null)
                {
                    data.Add(text.Value);
                }
                else
                {
                    // A non-text node, such as an XML comment, is stored as its markup string.
                    data.Add(i.ToString());
                }
            }
        }
        public override ProfileType ProfileType
        {
            get { return ProfileType.Email; }
        }

        #endregion Public methods


    }

    /// <summary>
    /// Коллекция профилей рассылки почты
    /// </summary>
    public class EmailProfileCollection : ObjectCollectionBase<EmailProfile>
    {
        /// <summary>
        /// Загрузка всех сервер профилей из БД
        /// </summary>
        /// <param name="cmd"></param>
        public void LoadProfiles(BelneLin.Database.TrboCommand cmd)
        {
            BeginMuchChanges();
            try
            {
                Clear();
                // The stored procedure is filtered by the email profile type code, so only rows of
                // that type come back.
                cmd.CommandText = "sp_GetProfiles";
                cmd.AddParameter("@profileType", (byte)ProfileType.Email);
                var reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        // Rows for which the factory returns null are skipped rather than added.
                        var emailProfile = (EmailProfile)ProfileFactory.SetByTypeProfile(reader, ProfileType.Email);
                        if (emailProfile != null)
                        {
                            Add(emailProfile);
                        }
                    }
                }
                finally
                {
                    // Closes the reader even if building a profile throws, before the outer
                    // finally ends the batch of changes.
                    cmd.CloseReader();
                }
            }
            finally
            {
                EndMuchChanges();
            }
        }
    }
}
