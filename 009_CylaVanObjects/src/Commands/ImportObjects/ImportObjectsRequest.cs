/*
 * Asks for a previously supplied file to be imported as objects of one type, mapping source
 * columns to target columns. Fields go out in a fixed order: file id, type full name, an Int32
 * pair count with each key and value string, then the password and overwrite flags; Deserialize
 * reads them back in that same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Network;


namespace CylaVan.Objects.Commands.ImportObjects
{    
    public class ImportObjectsRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.ImportObjects;

        public string FileId { get; private set; }
        
        public Type ObjectType { get; private set; }

        /// <summary>
        /// Connects source columns with target destination.
        /// Key = Source Column name
        /// Value = Target column, or empty string if to be ignored
        /// </summary>
        public Dictionary<string, string> Collations { get; private set; }

        public bool PasswordsEncrypted { get; private set; }

        public bool OverwriteExistingObjects { get; private set; }

        public ImportObjectsRequest()
        {

        }
        /// <summary>
        /// Overwriting existing objects is the default when the caller omits the last argument.
        /// </summary>
        public ImportObjectsRequest(string fileId, Type objectType, Dictionary<string, string> collations, bool passwordsEncrypted, bool overwriteExistingObjects = true)
        {
            FileId = fileId;
            ObjectType = objectType;
            Collations = collations;
            PasswordsEncrypted = passwordsEncrypted;
            OverwriteExistingObjects = overwriteExistingObjects;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(FileId);
            writer.Write(ObjectType.FullName);

            writer.Write(Collations.Count);
            // Every value is written as a string and BinaryWriter.Write throws on null, so ignored
            // columns need the empty string rather than null.
            foreach (KeyValuePair<string, string> kv in Collations)
            {
                writer.Write(kv.Key);
                writer.Write(kv.Value);
            }
           
            writer.Write(PasswordsEncrypted);
            writer.Write(OverwriteExistingObjects);
        }

        public override void Deserialize(BinaryReader reader)
        {
            FileId = reader.ReadString();
            // Type.GetType returns null when the name cannot be resolved.
            ObjectType = Type.GetType(reader.ReadString());
            
            int cl = reader.ReadInt32();
            Collations = new Dictionary<string, string>();
            for (int i = 0; i < cl; i++)
            {
                string key = reader.ReadString();
                string value = reader.ReadString();

                // Dictionary.Add throws on a repeated key; keys written from a dictionary are
                // already unique.
                Collations.Add(key, value);
            }

            PasswordsEncrypted = reader.ReadBoolean();
            OverwriteExistingObjects = reader.ReadBoolean();
        }
    }
}
