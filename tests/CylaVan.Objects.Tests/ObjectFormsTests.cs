using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using BelneLin.Common;
using CylaVan.Objects;
using CylaVan.Objects.Serialization;
using Xunit;

namespace CylaVan.Objects.Tests
{
    /// <summary>
    /// Every object kind travels as its ObjectType code followed by its body; the deserializer
    /// must rebuild the same kind from that, and the XML form must read back what it wrote.
    /// </summary>
    public class ObjectFormsTests
    {
        private static Type[] objectKinds() => typeof(ObjectBase).Assembly.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof(ISerializableObjectExt).IsAssignableFrom(t)
                        && t.GetConstructor(Type.EmptyTypes) != null && t.GetConstructor(new[] { typeof(BinaryReader) }) != null)
            .ToArray();

        private static byte[] write(ISerializableObjectExt obj)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write((int)obj.ObjectType);
            obj.Serialize(writer);
            return stream.ToArray();
        }

        [Fact]
        public void EveryObjectKind_RoundTripsThroughObjectDeserializer()
        {
            var failures = objectKinds().Select(type =>
            {
                try
                {
                    var bytes = write((ISerializableObjectExt)Activator.CreateInstance(type));
                    var reader = new BinaryReader(new MemoryStream(bytes));
                    var copy = ObjectDeserializer.Instance.CreateObject(reader);
                    if (copy == null || !type.IsInstanceOfType(copy)) return type.Name + ": read back as " + copy?.GetType().Name;
                    if (reader.BaseStream.Position != bytes.Length) return type.Name + ": body not read to its end";
                    return write((ISerializableObjectExt)copy).SequenceEqual(bytes) ? null : type.Name + ": copy writes other bytes";
                }
                catch (Exception e)
                {
                    return type.Name + ": " + e.GetType().Name + " " + e.Message;
                }
            }).Where(f => f != null).ToList();
            Assert.True(objectKinds().Length > 40);
            Assert.Empty(failures);
        }

        [Fact]
        public void EveryObjectKindWithXmlForm_ReadsBackItsXml()
        {
            var kinds = objectKinds().Where(t => t.GetMethod("Serialize", new[] { typeof(XmlElement) }) != null
                                               && t.GetMethod("Deserialize", new[] { typeof(XmlElement) }) != null).ToList();
            var failures = kinds.Select(type =>
            {
                try
                {
                    string xml(object obj)
                    {
                        var doc = new XmlDocument();
                        var node = doc.AppendChild(doc.CreateElement("Object"));
                        type.GetMethod("Serialize", new[] { typeof(XmlElement) }).Invoke(obj, new object[] { node });
                        return doc.OuterXml;
                    }
                    var first = xml(Activator.CreateInstance(type));
                    var copy = Activator.CreateInstance(type);
                    var read = new XmlDocument();
                    read.LoadXml(first);
                    type.GetMethod("Deserialize", new[] { typeof(XmlElement) }).Invoke(copy, new object[] { read.DocumentElement });
                    return xml(copy) == first ? null : type.Name + ": copy writes other XML";
                }
                catch (Exception e)
                {
                    return type.Name + ": " + (e.InnerException ?? e).GetType().Name + " " + (e.InnerException ?? e).Message;
                }
            }).Where(f => f != null).ToList();
            Assert.NotEmpty(kinds);
            Assert.Empty(failures);
        }
    }
}
