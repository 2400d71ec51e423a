/*
 * Holds a free-space threshold for one drive letter, shows both in Description, and persists them
 * as a version byte, a percentage byte and a character.
 */
using System.ComponentModel;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceDiskSpace
        : EventSource
    {
        private const byte C_VERSION = 1;
        public EventSourceDiskSpace()
        {
        }

        public EventSourceDiskSpace(BinaryReader reader)
            : base(reader)
        {
        }

        public override EventSourceType SourceType
        {
            get { return EventSourceType.DiskSpace; }
        }

        public override string Description
        {
            get
            {

                return $"{Properties.Resources.Text_Disk}: {this.Drive}; {Properties.Resources.Text_FreeSpaceThreshold}: {FreeSpace}%;";
               
            }
        }

        [LocalDisplayName("/Property.Name.Disk"), LocalDescription("/Property.Descr.Disk")]
        public char Drive { get; set; }

        /// <summary>
        /// A percentage that defaults to 10; as a byte it can hold values from 0 to 255.
        /// </summary>
        [LocalDisplayName("/Property.Name.DiskFreeSpace"), LocalDescription("/Property.Descr.DiskFreeSpace")]
        public byte FreeSpace { get; set; } = 10;


        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(FreeSpace);
            // BinaryWriter encodes a char with its text encoding (UTF-8 by default), so the
            // reader's ReadChar must use the same encoding to get the drive letter back.
            writer.Write(Drive);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();

            FreeSpace = reader.ReadByte();
            Drive = reader.ReadChar();
        }
    }
}
