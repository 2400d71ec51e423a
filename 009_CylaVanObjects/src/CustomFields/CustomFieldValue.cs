/*
 * Stores one value of a custom field for one target object: the field id, the value string and a
 * TargetType naming the object by id and object type. It reads from a binary stream or a data
 * reader row and writes to a binary stream, each inside a LockManager.Lock scope.
 */
using System.Data.Common;
using System.IO;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;

namespace CylaVan.Objects.CustomFields
{
	public class CustomFieldValue : ObjectBase, ISaveableToDatabase
	{
		public const int C_MAX_VALUE_LENGTH = 1000;


        public CustomFieldValue()
		{

		}

		public CustomFieldValue(BinaryReader reader)
		{
			Deserialize(reader);
		}

		public TargetType Target { get; set; }

		public int FieldId { get; set; }

		public string Value { get; set; }


		public override ObjectType ObjectType => ObjectType.CustomFieldValue;

	    public override void Serialize(BinaryWriter writer)
	    {
			using (LockManager.Lock(this))
			{
				// The layout is the ID, the target's two Int32s, the field id, then the value
				// string, written directly rather than through base.Serialize; Deserialize reads
				// the same sequence.
				writer.Write(ID);
				Target.Serialize(writer);
				writer.Write(FieldId);
				writer.Write(Value);
			}
		}

	    public override void Deserialize(BinaryReader reader)
	    {
			using (LockManager.Lock(this))
			{
				ID = reader.ReadInt32();
				Target = new TargetType(reader);
				FieldId = reader.ReadInt32();
				Value = reader.ReadString();
			}
		}

	    public void Serialize(TrboCommand cmd)
	    {
	    }

	    public void Deserialize(DbDataReader reader)
	    {
		    using (LockManager.Lock(this))
		    {
				ID = reader.GetInt32(reader.GetOrdinal("id"));
			    // The target is rebuilt from the objectId and objectType columns, with the type
			    // column read as Int32 and cast to ObjectType.
			    var targetId = reader.GetInt32(reader.GetOrdinal("objectId"));
			    var targetType = (ObjectType)reader.GetInt32(reader.GetOrdinal("objectType"));
			    Target = new TargetType(targetId, targetType);
				FieldId = reader.GetInt32(reader.GetOrdinal("fieldId"));
				Value = reader.GetString(reader.GetOrdinal("value"));
			}
	    }
    }
}
