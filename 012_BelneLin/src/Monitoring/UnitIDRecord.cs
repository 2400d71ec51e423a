/*
 * Holds one radio unit's ID, an optional group flag, an optional alias and a radio type. Serialize
 * writes them to a binary stream in a fixed order, and Deserialize reads them back field by field
 * in that order.
 */
using System.IO;

using BelneLin.Common;

namespace BelneLin.Monitoring
{
    public class UnitIDRecord : ISerializableObject
    {
        public bool? IsGroup { get; set; }
        public uint UnitID { get; set; }
        public string Alias { get; set; }
        public RadioType RadioType { get; set; }

        #region ISerializableObject Members

        public void Serialize(BinaryWriter writer)
        {
            // Nullable values get a presence flag first; for example, a null IsGroup writes only
            // false, while IsGroup true writes true and then true.
            if (IsGroup == null)
            {
                writer.Write(false);
            }
            else
            {
                writer.Write(true);
                writer.Write((bool)IsGroup);
            }

            writer.Write(UnitID);

            if (Alias == null)
            {
                writer.Write(false);
            }
            else
            {
                writer.Write(true);
                writer.Write(Alias);
            }

            writer.Write((int)RadioType);
        }

        public void Deserialize(BinaryReader reader)
        {
            // A false flag leaves the property as it was instead of setting it to null.
            if (reader.ReadBoolean())
            {
                IsGroup = reader.ReadBoolean();
            }

            UnitID = reader.ReadUInt32();

            if (reader.ReadBoolean())
            {
                Alias = reader.ReadString();
            }

            RadioType = (RadioType)reader.ReadInt32();
        }

        #endregion
    }
}
