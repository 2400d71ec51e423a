using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GALVETIX.Time;

namespace BelneLin.Helpers.BinarySerializerHelper
{
    /// <summary>
    /// Marks a property or field that BinarySerializerHelper writes and reads.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class BinaryField : Attribute
    {
    }

    /// <summary>
    /// Base of objects written by BinarySerializerHelper; the hooks add data of their own after
    /// the marked members.
    /// </summary>
    public abstract class BinarySerializableBase : IBinarySerializable
    {
        public virtual void BinarySerialize(BinaryWriter binaryWriter)
        {
        }

        public virtual void BinaryDeserialize(BinaryReader binaryReader)
        {
        }
    }

    /// <summary>
    /// Writes the [BinaryField] members of an object, base class members first and each class's
    /// members in declaration order, then calls the object's BinarySerialize hook; reading is the
    /// mirror. Values: Int32, Int64, bool, string, Guid, TimeSpan (ticks), DateTimeEx (UTC ticks)
    /// and enums (as Int64) as BinaryWriter writes them; nullable values, strings, lists and
    /// objects behind a presence flag; a List&lt;T&gt; as Int32 count and items; members that
    /// implement IBinarySerializable as nested objects.
    /// </summary>
    public static class BinarySerializerHelper
    {
        private static readonly Dictionary<Type, MemberInfo[]> s_members = new Dictionary<Type, MemberInfo[]>();

        public static void Serialize(IBinarySerializable value, BinaryWriter writer)
        {
            foreach (MemberInfo member in members(value.GetType()))
                write(writer, memberType(member), member is PropertyInfo p ? p.GetValue(value) : ((FieldInfo)member).GetValue(value));
            value.BinarySerialize(writer);
        }

        public static void Deserialize(IBinarySerializable value, BinaryReader reader)
        {
            foreach (MemberInfo member in members(value.GetType()))
            {
                object item = read(reader, memberType(member));
                if (member is PropertyInfo p) p.SetValue(value, item);
                else ((FieldInfo)member).SetValue(value, item);
            }
            value.BinaryDeserialize(reader);
        }

        public static object Deserialize(Type type, BinaryReader reader)
        {
            IBinarySerializable value = (IBinarySerializable)Activator.CreateInstance(type, true);
            Deserialize(value, reader);
            return value;
        }

        public static T Deserialize<T>(BinaryReader reader) where T : IBinarySerializable
        {
            return (T)Deserialize(typeof(T), reader);
        }

        private static Type memberType(MemberInfo member) => member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;

        private static MemberInfo[] members(Type type)
        {
            lock (s_members)
            {
                if (!s_members.TryGetValue(type, out MemberInfo[] result))
                {
                    List<MemberInfo> list = new List<MemberInfo>();
                    for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    {
                        list.InsertRange(0, t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                            .Where(m => (m is PropertyInfo || m is FieldInfo) && m.IsDefined(typeof(BinaryField), true))
                            .OrderBy(m => m.MetadataToken));
                    }
                    result = list.ToArray();
                    s_members[type] = result;
                }
                return result;
            }
        }

        private static void write(BinaryWriter writer, Type type, object value)
        {
            Type inner = Nullable.GetUnderlyingType(type);
            if (inner != null || !type.IsValueType)
            {
                writer.Write(value != null);
                if (value == null) return;
                type = inner ?? type;
            }
            if (type.IsEnum) writer.Write(Convert.ToInt64(value));
            else if (type == typeof(string)) writer.Write((string)value);
            else if (type == typeof(bool)) writer.Write((bool)value);
            else if (type == typeof(int)) writer.Write((int)value);
            else if (type == typeof(long)) writer.Write((long)value);
            else if (type == typeof(Guid)) writer.Write(((Guid)value).ToByteArray());
            else if (type == typeof(TimeSpan)) writer.Write(((TimeSpan)value).Ticks);
            else if (type == typeof(DateTimeEx)) writer.Write(((DateTimeEx)value).UtcDateTime.Ticks);
            else if (typeof(IBinarySerializable).IsAssignableFrom(type)) Serialize((IBinarySerializable)value, writer);
            else if (listItemType(type) is Type item)
            {
                IList list = (IList)value;
                writer.Write(list.Count);
                foreach (object element in list) write(writer, item, element);
            }
            else throw new NotSupportedException("Binary serialization of " + type.FullName);
        }

        private static object read(BinaryReader reader, Type type)
        {
            Type inner = Nullable.GetUnderlyingType(type);
            if (inner != null || !type.IsValueType)
            {
                if (!reader.ReadBoolean()) return null;
                type = inner ?? type;
            }
            if (type.IsEnum) return Enum.ToObject(type, reader.ReadInt64());
            if (type == typeof(string)) return reader.ReadString();
            if (type == typeof(bool)) return reader.ReadBoolean();
            if (type == typeof(int)) return reader.ReadInt32();
            if (type == typeof(long)) return reader.ReadInt64();
            if (type == typeof(Guid)) return new Guid(reader.ReadBytes(16));
            if (type == typeof(TimeSpan)) return new TimeSpan(reader.ReadInt64());
            if (type == typeof(DateTimeEx)) return new DateTimeEx(reader.ReadInt64(), DateTimeExKind.Utc);
            if (typeof(IBinarySerializable).IsAssignableFrom(type)) return Deserialize(type, reader);
            if (listItemType(type) is Type item)
            {
                IList list = (IList)Activator.CreateInstance(type);
                for (int i = reader.ReadInt32(); i > 0; i--) list.Add(read(reader, item));
                return list;
            }
            throw new NotSupportedException("Binary serialization of " + type.FullName);
        }

        private static Type listItemType(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        }
    }
}
