/*
 * An SMS profile whose payload is a list of strings, with a comma-joined copy kept in SSms. The
 * list travels in the binary stream after the base fields and as XML in the database data column,
 * while the row fields go through the base class. Equality and hash code both go by Name alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVETIX.Lock;
using BelneLin.Common;
using System.IO;
using BelneLin.Database;
using System.Data.Common;
using System.Xml;
using System.Xml.Linq;
using BelneLin.Logger;

namespace CylaVan.Objects.Profiles.SmsProfiles
{
    public class SmsProfile : BaseProfile
    {
        #region Constructor

        public SmsProfile() {}

        public SmsProfile(DbDataReader reader) { Deserialize(reader); }

        public SmsProfile(BinaryReader reader) { Deserialize(reader); }

        public SmsProfile(int smsId) { ID = smsId; }

        public SmsProfile(SmsProfile smsProfile)
        {
            this.Update(smsProfile);
        }

        #endregion

        #region Object Comparison

        protected override bool EqualsByFields(IObjectBase<int> other)
        {
            if (other is SmsProfile)
                return (other as SmsProfile).Name == Name;
            return base.EqualsByFields(other);
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        #endregion

        #region Object overrides

        public override string ToString() { return Name;  }

        #endregion

        #region Members 

        List<string> data = new List<string>();
        public List<string> Sms { get { return data; } set { data = value; } }
        string sdata = string.Empty;
        public string SSms { get { return sdata; } set { sdata = value; } }

        #endregion

        #region ObjectBase overrides

        public override ObjectType ObjectType { get { return ObjectType.Profile; } }
        public override void Serialize(BinaryWriter writer)
        {
            // base.Serialize writes the type byte and the common fields; the ID is then written a
            // second time, followed by the entry count and each string, which Deserialize reads
            // back in that order.
            base.Serialize(writer);
            writer.Write(ID);
            writer.Write(data.Count);
            foreach (string s in data)
                writer.Write(s);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            ID = reader.ReadInt32();
            data.Clear();
            var size = reader.ReadInt32();
            sdata = string.Empty;
            for (int i = 0; i < size; i++)
            {
                data.Add(reader.ReadString());
                // Builds the display string: entries "A" and "B" give "A, B, ", and the trim below
                // first drops the trailing space, then the comma, leaving "A, B".
                sdata += data[i] + ", ";
            }
            sdata = sdata.Trim().TrimEnd(new char[] { ',' });
        }
        
        #endregion

        #region BaseProfile overrides

        protected override string serializeXml()
        {
            // For entries A and B the result is a Root element holding one Sms element that wraps
            // one Sms element per entry, each with the entry as its text.
            XElement root = new XElement(XName.Get("Root"));
            XElement sms = new XElement(XName.Get("Sms"));
            root.Add(sms);
            foreach (var m in data)
            {
                sms.Add(new XElement(XName.Get("Sms"), m));
            }
            return root.ToString();
        }

        protected override void deserializeXml(string element)
        {
            var elements = System.Xml.Linq.XElement.Parse(element);
            // Every non-element node under the root is taken, so each entry's text node becomes
            // one item while an empty Sms element adds nothing; items are appended to the current
            // list.
            foreach (var el in elements.DescendantNodes().Select(node => node).Where(e => !(e is XElement)))
            {
                data.Add(el is XText ? ((XText)el).Value : el.ToString());
            }
        }

        public override ProfileType ProfileType => ProfileType.Sms;

        #endregion
    }
}
