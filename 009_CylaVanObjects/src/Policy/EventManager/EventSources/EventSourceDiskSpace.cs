/*
 * Describes a trigger on free disk space for one drive letter, with FreeSpace as a percentage
 * threshold shown in Description. The payload is a version byte, the threshold byte and the drive
 * character. deserialize reads them back in that order and ignores the version value.
 */
using System.IO;
using CylaVan.Objects.Properties;

namespace CylaVan.Objects.Policy.EventManager.EventSources
{
    public class EventSourceDiskSpace : EventSource
    {
        #region Constants

        private const byte C_VERSION = 1;

        #endregion

        #region Public properties

        public char Drive { get; set; }

        /// <summary>
        /// The default threshold is 10, displayed as "10%".
        /// </summary>
        public byte FreeSpace { get; set; } = 10;

        #endregion

        #region Public constructors and destructor

        public EventSourceDiskSpace()
        {
        }

        public EventSourceDiskSpace(BinaryReader reader)
            : base(reader)
        {
        }

        #endregion

        #region EventSource methods

        public override EventSourceType SourceType
        {
            get
            {
                return EventSourceType.DiskSpace;
            }
        }

        public override string Description
        {
            get
            {
                return string.Format("{0}: {1}; {2}: {3}%;", 
                    Resources.Text_Disk,
                    Drive,
                    Resources.Text_FreeSpaceThreshold,
                    FreeSpace);
            }
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(FreeSpace);
            // BinaryWriter encodes the char with its text encoding, so ReadChar must use a reader
            // with a matching encoding.
            writer.Write(Drive);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte(); // Version
            FreeSpace = reader.ReadByte();
            Drive = reader.ReadChar();
        }

        #endregion
    }
}
