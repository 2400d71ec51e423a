/*
 * Options for generating a random string: which character classes to use and how many characters,
 * readable from and writable to a binary stream.
 */
using System.IO;

using BelneLin.Common;


namespace CylaVan.Objects.Common
{
    public class RandomStringParameters : ISerializableObject
    {
        /// <summary>
        /// With the defaults the string is four digits only.
        /// </summary>
        public bool UseDigits { get; set; } = true;
        public bool UseUppers { get; set; }
        public bool UseLowers { get; set; }

        public ushort Count { get; set; } = 4;

        public RandomStringParameters()
        {
        }

        /// <summary>
        /// Reads every field at once, so the reader must be positioned at data written by
        /// Serialize.
        /// </summary>
        public RandomStringParameters(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public RandomStringParameters(bool useDigits, bool useUppers, bool useLowers, ushort count)
        {
            UseDigits = useDigits;
            UseUppers = useUppers;
            UseLowers = useLowers;
            Count = count;
        }

        #region ISerializableObject Members
        /// <summary>
        /// Count is written as a two-byte ushort, then the three flags; Deserialize must read in
        /// the same order.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Count);
            writer.Write(UseDigits);
            writer.Write(UseUppers);
            writer.Write(UseLowers);
        }

        public void Deserialize(BinaryReader reader)
        {
            Count = reader.ReadUInt16();
            UseDigits = reader.ReadBoolean();
            UseUppers = reader.ReadBoolean();
            UseLowers = reader.ReadBoolean();
        }
        #endregion
    }
}
