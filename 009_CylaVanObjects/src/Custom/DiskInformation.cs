using System;
using System.IO;

namespace CylaVan.Objects.Custom
{
	/// <summary>
	/// Server information exchange class which contains primal information about disk drive
	/// </summary>
	public sealed class DiskInformation
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DiskInformation(BinaryReader reader)
		{
			Deserialize(reader);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DiskInformation(char drive, Int64 totalSpace, Int64 freeSpace)
		{
			Drive = drive;
			TotalSpace = totalSpace;
			FreeSpace = freeSpace;
		}

		/// <summary>
		/// Gets drive letter
		/// </summary>
        public char Drive { get; private set; }

		/// <summary>
		/// Gets total space of the drive
		/// </summary>
        public Int64 TotalSpace { get; private set; }

		/// <summary>
		/// Gets free space of the drive
		/// </summary>
        public Int64 FreeSpace { get; private set; }

        /// <summary>
        /// Serialize object to BinaryWriter
        /// </summary>
        /// <param name="writer"></param>
        public void Serialize(BinaryWriter writer)
        {
            // The drive letter is written with the writer's encoding, so both ends must use the
            // same encoding for ReadChar to return the same letter.
            writer.Write(Drive);
            // Sizes are written as 64-bit values in the units the caller passed in. This class
            // applies no conversion.
            writer.Write(TotalSpace);
            writer.Write(FreeSpace);
        }

        /// <summary>
        /// Deserialize object from BinaryReader
        /// </summary>
        /// <param name="reader"></param>
        public void Deserialize(BinaryReader reader)
        {
            Drive = reader.ReadChar();
            TotalSpace = reader.ReadInt64();
            FreeSpace = reader.ReadInt64();
        }
	}
}
