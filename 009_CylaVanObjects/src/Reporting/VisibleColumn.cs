/*
 * Describes one report column: its caption, key, column type, whether it is shown, its sort order
 * and its weight. Each column writes itself in a versioned binary form, and the version byte tells
 * Deserialize which later fields are present. Two columns are equal when both their key and their
 * type match, and the caption, check state, sort and weight are ignored.
 */
using System;
using System.IO;
using CylaVan.Objects.Policies.SchedulerReport;
using BelneLin.Common;

namespace CylaVan.Objects.Reporting
{
    public class VisibleColumn : ISerializableObject, IEquatable<VisibleColumn>
    {
        /// <summary>
        /// Version 3 layout: version byte, caption, key, type byte, checked flag, sort byte and
        /// weight. Version 2 had no weight, and version 1 had neither sort nor weight.
        /// </summary>
        private const byte C_VERSION = 3;
        public string Caption { get; set; }

        public bool IsCustomField => ColumnType == ColumnType.ObjectCustomField;
        public bool Checked { get; set; }

        public string Key { get; private set; }

        public ColumnType ColumnType { get; private set; }

        public SortOrderEx Sort { get; set; }

        public double Weight { get; set; }

        public VisibleColumn()
        {
        }

        public VisibleColumn(string caption, string key, ColumnType columnType)
        {
            Caption = caption;
            Key = key;
            ColumnType = columnType;
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            // Caption and Key are written with BinaryWriter.Write(string), which throws on null.
            // The parameterless constructor leaves both null.
            writer.Write(Caption);
            writer.Write(Key);
            writer.Write((byte)ColumnType);
            writer.Write(Checked);
            writer.Write((byte)Sort);
            writer.Write(Weight);
        }

        public void Deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();
            Caption = reader.ReadString();
            Key = reader.ReadString();
            ColumnType = (ColumnType)reader.ReadByte();
            Checked = reader.ReadBoolean();

            // Sort is present only from version 2 on. For older data it keeps its current value.
            if (version > 1)
            {
                Sort = (SortOrderEx)reader.ReadByte();
            }

            // Weight is present only from version 3 on. For older data it keeps its current value.
            if (version > 2)
            {
                Weight = reader.ReadDouble();
            }
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as VisibleColumn);
        }

        public bool Equals(VisibleColumn other)
        {
            if (other == null)
            {
                return false;
            }

            // The caption is not compared, so the same field shown under two captions counts as
            // one column.
            return Key == other.Key && ColumnType == other.ColumnType;
        }

        public override int GetHashCode()
        {
            // The hash uses only Key, which stays consistent with Equals: equal columns always
            // share a key.
            return Key.GetHashCode();
        }

        public override string ToString()
        {
            return Caption;
        }
    }
}
