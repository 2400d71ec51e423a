/*
 * Specializes the SIP contact as a phone contact. Each constructor passes straight to the base,
 * and ObjectType always reports PhoneContact.
 */
using BelneLin.Common;
using System.IO;
using CylaVan.Objects.ImportExport.Attributes;

namespace CylaVan.Objects.Sip
{
    [TransferableClass(typeof(Properties.Resources), "PhoneContacts", ObjectType.PhoneContact, isPublic: true)]
    public class PhoneContact : SipContact
    { 
        public PhoneContact() { }
        public PhoneContact(SipContact source) : base(source) { }
        public PhoneContact(BinaryReader reader) : base(reader) { }
        public PhoneContact(string sipId, string name) : base(sipId, name) { }

        public override ObjectType ObjectType
        {
            get { return ObjectType.PhoneContact; }
        }

        /// <summary>
        /// Password is re-declared only to carry import/export metadata that hides it and allows an
        /// empty value. Storage still goes through the base property.
        /// </summary>
        [PasswordImportExport("Password", Visible = false, AllowEmpty = true)]
        public new string Password 
        { 
            get { return base.Password; }
            set { base.Password = value; }
        }
    }
}
