/*
 * Pairs a change action with an object and round-trips both through a binary stream: one byte for
 * the action, then the object. Callers may supply their own serializer or factory. Otherwise the
 * object serializes itself and is rebuilt by constructing a new T and deserializing into it.
 */
using BelneLin.Common;
using System;
using System.IO;

namespace CylaVan.Objects.Event_args {
    public class ObjectChangedActionEventArgs<T> : EventArgs, ISerializableObject where T : ISerializableObject, new() {
        public ObjectChangedActionEventArgs(ChangeAction action, T obj) {
            Action = action;
            Object = obj;
        }

        /// <summary>
        /// A null factory selects the default factory of the one-argument Deserialize.
        /// </summary>
        public ObjectChangedActionEventArgs(BinaryReader reader, Func<BinaryReader, T> factory = null) {
            if (factory == null)
                Deserialize(reader);
            else
                Deserialize(reader, factory);
        }

        public ChangeAction Action { get; private set; }
        public T Object { get; private set; }
        public void Serialize(BinaryWriter writer) {
            Serialize(writer, (w, o) => o.Serialize(w));
        }

        public void Serialize(BinaryWriter writer, Action<BinaryWriter, T> serializer) {
            // The action is written as a single byte, so a reader must take exactly one byte
            // before the object.
            writer.Write((byte)Action);
            serializer(writer, Object);
        }

        public void Deserialize(BinaryReader reader) {
            Deserialize(reader, reader1 => {
                // The new() constraint on T is what lets this default factory build an empty
                // instance before filling it from the stream.
                var res = new T();
                res.Deserialize(reader1);
                return res;
            });
        }

        public void Deserialize(BinaryReader reader, Func<BinaryReader, T> factory) {
            Action = (ChangeAction)reader.ReadByte();
            Object = factory(reader);
        }
    }
}
