/*
 * Carries a field id and its value string, with two notions of equality. The class's own Equals
 * and GetHashCode look only at FieldId, while the nested FieldValuePairFullEquatable comparer also
 * requires equal values. The binary form writes the id, a presence flag and, only for a non-null
 * value, the string. ValueEqualityComparer applies the same id-and-value rule to KeyValuePair<int,
 * string>.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.CustomFields
{
	public class FieldValuePair : ISerializableObject, IEquatable<FieldValuePair>
    {
        public FieldValuePair()
        {
        }

        public FieldValuePair(int fieldId, string value)
        {
            FieldId = fieldId;
            Value = value;
        }

        public int FieldId { get; set; }

        public string Value { get; set; }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(FieldId);
            // The flag lets a null Value round-trip: BinaryWriter cannot write a null string, so
            // the string follows only a true flag.
            writer.Write(Value != null);
            if (Value != null)
            {
                writer.Write(Value);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            FieldId = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                Value = reader.ReadString();
            }
        }

        public bool Equals(FieldValuePair other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // Pairs with the same id but different values compare equal here, e.g. 3:"x" and
            // 3:"y"; use the full comparer when values matter.
            return FieldId == other.FieldId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact type check means a subclass instance never equals through this overload.
            if (obj.GetType() != GetType())
                return false;

            return Equals((FieldValuePair) obj);
        }

        public override int GetHashCode()
        {
            return FieldId;
        }

        public class FieldValuePairFullEquatable : IEqualityComparer<FieldValuePair>
        {
            /// <summary>
            /// Lazy builds the single shared comparer on the first access to Instance.
            /// </summary>
            private static readonly Lazy<FieldValuePairFullEquatable> m_lazyInit =
                new Lazy<FieldValuePairFullEquatable>(() => new FieldValuePairFullEquatable());

            public static FieldValuePairFullEquatable Instance => m_lazyInit.Value;

            public bool Equals(FieldValuePair x, FieldValuePair y)
            {
                // Null on either side is unequal, even when both are null.
                if (x == null)
                    return false;

                if (y == null)
                    return false;

                if (ReferenceEquals(x, y))
                    return true;

                return x.FieldId == y.FieldId && x.Value == y.Value;
            }

            public int GetHashCode(FieldValuePair obj)
            {
                // The hash mixes id and value, e.g. id 2 gives 794 xor the value's hash, with a
                // null value contributing 0. Pairs equal under Equals above always hash alike.
                return obj.FieldId * 397 ^ (obj.Value?.GetHashCode() ?? 0);
            }
        }
    }

    public class ValueEqualityComparer : IEqualityComparer<KeyValuePair<int, string>>
    {
        public bool Equals(KeyValuePair<int, string> x, KeyValuePair<int, string> y)
        {
            // string.Equals treats two null values as equal.
            return x.Key == y.Key && string.Equals(x.Value, y.Value);
        }

        public int GetHashCode(KeyValuePair<int, string> obj)
        {
            return obj.Key * 397 ^ (obj.Value?.GetHashCode() ?? 0);
        }
    }
}
