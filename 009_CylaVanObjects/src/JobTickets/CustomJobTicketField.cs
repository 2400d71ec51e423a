/*
 * Describes a named job-ticket field that carries a list of template strings and an AllowUserInput
 * flag, and moves it between memory, a binary stream and a database row. Every serialize and
 * deserialize path holds LockManager.Lock(this) for its whole body, so reads and writes of one
 * instance do not interleave. In the database form, the templates and the flag travel together as
 * one XML string. serializeXml builds that string and deserializeXml reads it back, beside
 * separate id and name parameters. The static Parse turns an XML string of key, name and value
 * attributes into a dictionary keyed by integer.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Helpers;


namespace CylaVan.Objects.JobTickets
{
    [Serializable]
    public class CustomJobTicketField : ObjectBase
    {
        public CustomJobTicketField()
        {
        }

        public CustomJobTicketField(DbDataReader reader)
        {
            Deserialize(reader);
        }

        public CustomJobTicketField(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ObjectType ObjectType => ObjectType.CustomJobTicketField;

        public List<string> Templates { get; } = new List<string>();

        public bool AllowUserInput { get; set; }

        public List<string> GetSortedTemplates()
        {
            // Sorts a copy, so Templates keeps its stored order and callers may change the result
            // without touching the field.
            var newList = new List<string>(Templates);
            newList.Sort(new Comparison<string>(StringLogicalComparer.Compare));
            return newList;
        }

        /// <summary>
        /// Serializes the object in the binary format
        /// </summary>
        /// <param name="writer">Object for binary writing</param>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {                                       
                base.Serialize(writer);
                Templates.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {                
                base.Deserialize(reader);
                Templates.Deserialize(reader);
            }
        }

        private string serializeXml()
        {
            using (LockManager.Lock(this))
            {
                // Output shape: a Root element with a userInput attribute and one Template child
                // per entry. For example, Templates ["A","B"] with input allowed gives <Root
                // userInput="true"><Template>A</Template><Template>B</Template></Root>.
                var doc = new XElement("Root");
                doc.Add(new XAttribute("userInput", AllowUserInput));
                foreach (var line in Templates)
                {
                    doc.Add(new XElement("Template", line));
                }
                return doc.ToString();
            }
        }
        
        private void deserializeXml(string s)
        {
            using (LockManager.Lock(this))
            {
                // Templates is emptied before parsing, so the result replaces the list rather than
                // appending to it, and a parse failure leaves it empty. A missing userInput
                // attribute reads as false, while text that bool.Parse cannot read throws.
                Templates.Clear();
                var doc = XElement.Parse(s);
                AllowUserInput = bool.Parse(doc.Attributes().FirstOrDefault(a => a.Name=="userInput")?.Value ?? bool.FalseString);
                foreach (var item in doc.Elements("Template"))
                {
                    Templates.Add(item.Value);
                }
            }
        }

        /// <summary>
        /// Serializes the object in the database format
        /// </summary>
        /// <param name="cmd">Command for working with the database</param>
        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                // Removes any parameters already on cmd before adding id, name and templates, so
                // the same command can be reused for each field.
                cmd.RemoveParameters();

                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                cmd.AddParameter("templates", serializeXml());
            }
        }

        /// <summary>
        /// Deserializes the object from the database format
        /// </summary>
        /// <param name="reader">Data read from database</param>
        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                Name = reader.GetString(reader.GetOrdinal("name"));

                // The templates column holds the XML written by serializeXml, so this also
                // restores AllowUserInput.
                var customfields = reader.GetString(reader.GetOrdinal("templates"));
                deserializeXml(customfields);
            }
        }

        public static bool Parse(string xml, out Dictionary<int, KeyValuePair<string, string>> result)
        {
            // Null or empty input yields false with result set to null, not to an empty
            // dictionary.
            if (string.IsNullOrEmpty(xml))
            {
                result = null;
                return false;
            }
            
            var xdoc = XElement.Parse(xml);
            result = new Dictionary<int, KeyValuePair<string, string>>();

            // Descendants visits every nested element, not only direct children. An element
            // without a key is stored under 0, and a repeated key keeps the last pair:
            // <Root><Field key="3" name="a" value="x"/><Field key="3" name="b" value="y"/></Root>
            // yields one entry, 3 → (b, y). A non-numeric key makes int.Parse throw.
            foreach (var el in xdoc.Descendants())
            {                    
                var key = int.Parse(el.Attribute("key")?.Value ?? "0");
                var name = el.Attribute("name")?.Value ?? String.Empty;
                var val = el.Attribute("value")?.Value ?? String.Empty;
                result[key] = new KeyValuePair<string, string>(name, val);
            }
            
            // True only when at least one element was read; a root with no descendants gives an
            // empty dictionary and false.
            return result.Count > 0;
        }
    }
}
