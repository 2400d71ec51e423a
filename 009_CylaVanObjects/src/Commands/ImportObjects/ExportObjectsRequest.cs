/*
 * Asks for objects of one type to be exported, limited to chosen columns and object ids. The type
 * travels as its full name and each list as an Int32 count followed by its items.
 */
using BelneLin.Network;
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Commands.ImportObjects
{
    public class ExportObjectsRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.ImportExportObjects;


        public Type ObjectType { get; private set; }

        /// <summary>
        /// Column names to be included, just their names, not the entire sql column text
        /// </summary>
        public List<string> Columns { get; private set; }

        /// <summary>
        /// Id's of Object to export. I.e. UserIds 
        /// </summary>
        public List<int> ObjectIds { get; private set; }


        public ExportObjectsRequest()
        {

        }

        public ExportObjectsRequest(Type objectType, List<string> columns, List<int> objectIds)
        {
            ObjectType = objectType;
            Columns = columns;
            ObjectIds = objectIds;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // For example, type T with columns ["Name","Email"] and ids [3,7] goes out as T's full
            // name, 2, "Name", "Email", 2, 3, 7.
            writer.Write(ObjectType.FullName);
            writer.Write(Columns.Count);
            foreach (string s in Columns)
                writer.Write(s);

            writer.Write(ObjectIds.Count);
            foreach (int i in ObjectIds)
                writer.Write(i);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Type.GetType returns null when it cannot resolve the name it is given.
            ObjectType = Type.GetType(reader.ReadString());

            // The same counter variable is reused below for the id count.
            int cl = reader.ReadInt32();
            Columns = new List<string>();
            for (int i = 0; i < cl; i++)
                Columns.Add(reader.ReadString());

            cl = reader.ReadInt32();
            ObjectIds = new List<int>();
            for (int i = 0; i < cl; i++)
                ObjectIds.Add(reader.ReadInt32());
        }
    }
}
