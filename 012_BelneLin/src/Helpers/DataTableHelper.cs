using System.Data;
using System.IO;
using System.Text;

namespace BelneLin.Helpers
{
    /// <summary>
    /// A DataSet in a binary stream: Int32 length, then the XML of schema and data (UTF-8).
    /// </summary>
    public static class DataTableHelper
    {
        public static void SerializeDataSet(DataSet dataSet, Stream stream)
        {
            using (MemoryStream xml = new MemoryStream())
            {
                dataSet.WriteXml(xml, XmlWriteMode.WriteSchema);
                BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8, true);
                writer.Write((int)xml.Length);
                writer.Write(xml.ToArray());
                writer.Flush();
            }
        }

        public static DataSet DeserializeDataSet(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream, Encoding.UTF8, true);
            byte[] xml = reader.ReadBytes(reader.ReadInt32());
            DataSet dataSet = new DataSet();
            dataSet.ReadXml(new MemoryStream(xml), XmlReadMode.ReadSchema);
            return dataSet;
        }
    }
}
