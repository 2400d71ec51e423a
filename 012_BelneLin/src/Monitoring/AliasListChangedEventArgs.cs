/*
 * Carries an alias type and a DataTable of alias items with an event, and moves both over a binary
 * stream. Serialize writes the type as an int, then a length-prefixed block holding the table as
 * XML with its schema. Deserialize reads the same fields in the same order. The BinaryReader
 * constructor starts from an empty table and then runs Deserialize.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

using BelneLin.Common;

namespace BelneLin.Monitoring
{
    #region AliasListEventArgs
    public class AliasListChangedEventArgs : EventArgs, ISerializableObject
    {
        #region Properties
        public AliasUnitIDTypes Aliastype { get; private set; }
        public DataTable Items { get; private set; }
        #endregion

        #region Constructors and Initializers

        public AliasListChangedEventArgs(DataTable items, AliasUnitIDTypes aliastype)
        {
            Items = items;
            Aliastype = aliastype;
        }

        public AliasListChangedEventArgs()
        {
        }

        public AliasListChangedEventArgs(BinaryReader reader)
        {
            Items = new DataTable();
            Deserialize(reader);
        }

        #endregion

        #region ISerializableObject Members

        public void Serialize(BinaryWriter writer)
        {
            writer.Write((int)Aliastype);
            
            // Stays empty when Items is null, so only a length of 0 is written. Deserialize then
            // keeps its existing Items, which is the empty table when the reader constructor is
            // used.
            byte[] datatable = new byte[0];

            if (Items != null)
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // DataTable.WriteXml throws when the table has no name, so an unnamed table is
                    // given one here; this renames the caller's own table.
                    if (String.IsNullOrEmpty(Items.TableName))
                    {
                        Items.TableName = "Items";
                    }
                    Items.WriteXml(memoryStream, XmlWriteMode.WriteSchema);
                    datatable = memoryStream.ToArray();
                }
            }

            writer.Write(datatable.Length);
            writer.Write(datatable);
        }

        public void Deserialize(BinaryReader reader)
        {
            Aliastype = (AliasUnitIDTypes)reader.ReadInt32();

            int lenght = reader.ReadInt32();

            if (lenght > 0)
            {
                using (MemoryStream memoryStream = new MemoryStream(reader.ReadBytes(lenght)))
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // DTDs are rejected with an XmlException, and no external resources are
                    // resolved while the table XML is read.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;

                    using (XmlReader xmlReader = XmlReader.Create(memoryStream, settings))
                    {
                        DataTable table = new DataTable();
                        table.ReadXml(xmlReader);
                        Items = table;
                    }
                }
            }
        }

        #endregion
    }
    #endregion
}
