/*
 * Describes a named camera with an editable caption and an active flag, read from and written to a
 * binary stream as name, caption and flag.
 */
using System;
using System.IO;

using BelneLin.Common;

namespace CylaVan.Objects.Voice
{
    public class CameraInfo
    {
        public const string C_NAME_NEXT = "turn-over";

        public CameraInfo(string name)
        {
            Name = name;
        }

        public CameraInfo(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public string Name { get; private set; }
        public string Caption { get; set; } = string.Empty;
        public Boolean Active { get; set; } = false;

        /// <summary>
        /// Name has no default, so it must be set before this runs, because BinaryWriter.Write
        /// rejects a null string.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Name);
            writer.Write(Caption);
            writer.Write(Active);
        }

        public void Deserialize(BinaryReader reader)
        {
            Name = reader.ReadString();
            Caption = reader.ReadString();
            Active = reader.ReadBoolean();
        }
    }
}
