/*
 * Identifies the object a custom field value belongs to by its ID and ObjectType. It serializes
 * that pair to a binary stream as two Int32s, or to a target XML element with id and type
 * attributes. Both properties have private setters, so after construction they change only through
 * the Deserialize methods. Equality, hashing and the == and != operators all compare ID and Type
 * together.
 */
using System;
using System.IO;
using System.Xml.Linq;
using BelneLin.Common;

namespace CylaVan.Objects.CustomFields
{
	public class TargetType : ISerializableObject, IEquatable<TargetType>
	{
        public TargetType()
		{

		}

		public TargetType(int id, ObjectType type)
		{
			ID = id;
			Type = type;
		}

		/// <summary>
		/// Copies the object's ID and type at construction; later changes to the object are not
		/// reflected.
		/// </summary>
		public TargetType(ObjectBase obj) {
			ID = obj.ID;
			Type = obj.ObjectType;
		}

		public TargetType(BinaryReader reader)
		{
			Deserialize(reader);
		}

		public int ID { get; private set; }

		public ObjectType Type { get; private set; }

		public void Serialize(BinaryWriter writer)
		{
			writer.Write(ID);
			writer.Write((Int32)Type);
		}

		public void Deserialize(BinaryReader reader)
		{
			ID = reader.ReadInt32();
			Type = (ObjectType)reader.ReadInt32();
		}

		public XElement SerializeToXml()
		{
			var el = new XElement("target");
			el.Add(new XAttribute("id", ID));
			el.Add(new XAttribute("type", (int)Type));
			return el;
		}

		public void DeserializeXml(XElement el)
		{
			// Both attributes are required. A missing one makes Attribute return null and the
			// Value access throw, and non-numeric text makes int.Parse throw.
			ID = int.Parse(el.Attribute("id").Value);
			Type = (ObjectType)int.Parse(el.Attribute("type").Value);
		}

		public bool Equals(TargetType other)
		{
			if (ReferenceEquals(other, null))
				return false;
			if (ReferenceEquals(this, other))
				return true;

			return ID == other.ID && Type == other.Type;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;

			return Equals((TargetType) obj);
		}

		public override int GetHashCode()
		{
			// For example, ID 5 with a type value of 3 gives 5*397 = 1985, and 1985 xor 3 = 1986.
			return (ID*397) ^ (int) Type;
		}

		public static bool operator ==(TargetType left, TargetType right)
		{
			// This calls the static object.Equals, which returns true for two nulls, false when
			// only one side is null, and otherwise defers to the overridden Equals.
			return Equals(left, right);
		}

		public static bool operator !=(TargetType left, TargetType right)
		{
			return !Equals(left, right);
		}
	}
}
