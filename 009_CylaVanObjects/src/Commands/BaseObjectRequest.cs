/*
 * Sends domain objects over the network in binary form, optionally with custom field values and
 * logical group ids. ObjectRequest<IDENT> writes a one-byte request type. It follows it with
 * either a count-prefixed list of (object type, payload) pairs or a single object plus two
 * flag-guarded blocks. Deserialize reads the same layout back and builds each object through
 * ObjectDeserializer from the type code read before its payload. Subclasses add their own data
 * through the onSerializeObject and onDeserializeObject hooks, which run after the base fields
 * only for single-object requests other than GetAll. BaseObjectRequest<IDENT, T> narrows Object
 * and Objects to T and leaves Command abstract; BaseObjectRequest<T> fixes the identifier to int.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using CylaVan.Objects.CustomFields;
using CylaVan.Objects.Serialization;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Helpers.BinarySerializerHelper;
using BelneLin.Network;


namespace CylaVan.Objects.Commands
{
    /// <summary>
    /// Stores its payload as ISerializableObjectExt; Command is a get-only override, so only these
    /// constructors can assign it.
    /// </summary>
    public class ObjectRequest<IDENT> : RequestBase, IObjectRequest
    {
        public ObjectRequest()
        {
        }

        /// <summary>
        /// A request built from a command alone asks for everything: RequestType is GetAll and no
        /// object is attached.
        /// </summary>
        public ObjectRequest(CommandEnum command)
            : this()
        {
            RequestType = RequestEnum.GetAll;
            Command = command;
        }

        public ObjectRequest(CommandEnum command, RequestEnum requestType, ObjectBase<IDENT> obj)
            : this()
        {
            RequestType = requestType;
            Object = obj;
            Command = command;
        }

        public ObjectRequest(CommandEnum command, RequestEnum requestType, IEnumerable<ObjectBase<IDENT>> objects)
            : this()
        {
            RequestType = requestType;
            Objects = objects;
            Command = command;
        }

        /// <summary>
        /// The group list is copied, so later changes to the caller's list do not alter the
        /// request; a null list leaves LogicalGroups null, which is sent as not changed.
        /// </summary>
        public ObjectRequest(CommandEnum command, ObjectBase<IDENT> obj, List<int> logicalGroups)
            : this(command, RequestEnum.AddUpdate, obj)
        {
            if (logicalGroups != null)
            {
                LogicalGroups = new List<int>(logicalGroups.Count);
                LogicalGroups.AddRange(logicalGroups);
            }
        }

        /// <summary>
        /// customFields is kept by reference, not copied; null means the fields are not sent, while
        /// an empty list is still sent as changed.
        /// </summary>
        public ObjectRequest(CommandEnum command, ObjectBase<IDENT> obj, List<FieldValuePair> customFields)
            : this(command, RequestEnum.AddUpdate, obj)
        {
            CustomFields = customFields;
        }

        /// <summary>
        /// Chains through the custom-field constructor, so RequestType is AddUpdate, then copies
        /// the group list the same way as the group-only constructor.
        /// </summary>
        public ObjectRequest(CommandEnum command, ObjectBase<IDENT> obj, List<FieldValuePair> customFields, List<int> logicalGroups)
            : this(command, obj, customFields)
        {
            if (logicalGroups != null)
            {
                LogicalGroups = new List<int>(logicalGroups.Count);
                LogicalGroups.AddRange(logicalGroups);
            }
        }

        public RequestEnum RequestType { get; set; }

        public override CommandEnum Command { get; }

        #region IObjectRequest Members
        public ISerializableObjectExt Object { get; set; }

        public IEnumerable<ISerializableObjectExt> Objects { get; set; }

        public List<FieldValuePair> CustomFields { get; set; }

        /// <summary>
        /// A field block is sent whenever the list is non-null, even if it is empty; null is the
        /// only way to say nothing changed.
        /// </summary>
        public bool IsCustomFieldsChanged => CustomFields != null;

        public List<int> LogicalGroups { get; set; }

        public bool IsLogicalGroupsChanged => LogicalGroups != null;
        #endregion

        #region IRequest Members
        /// <summary>
        /// Writes RequestType as one byte, then the multiple or single-object section; Deserialize
        /// reads in this same order, so a change here must be mirrored there.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((byte)RequestType);

            // The multiple form writes a count, then an int type code and payload for each object,
            // and returns without calling onSerializeObject.
            if (RequestType == RequestEnum.AddUpdateMultiple)
            {
                if (Objects == null)
                    throw new System.NullReferenceException("Objects collection is null.");

                // Objects is enumerated twice, by Count() and by the loop, so it must yield the
                // same items both times for the count prefix to match the entries written.
                writer.Write(Objects.Count());
                foreach (ISerializableObjectExt obj in Objects)
                {
                    writer.Write((int)obj.ObjectType);
                    obj.Serialize(writer);
                }

                return;
            }
            else
            {
                // The type code goes before the payload so the reader can choose the concrete
                // class before reading its data.
                if (Object != null)
                {
                    writer.Write((int)Object.ObjectType);
                    Object.Serialize(writer);
                }

                // Each optional block is preceded by a bool saying whether it follows; the reader
                // checks the same flags in the same order.
                writer.Write(IsCustomFieldsChanged);
                CustomFields?.Serialize(writer);

                // Необходимо передавать результаты группировки после основного объекта.
                writer.Write(IsLogicalGroupsChanged);
                LogicalGroups?.Serialize(writer);
            }

            // В случае GetAll операции - объект не передается.
            if (RequestType != RequestEnum.GetAll)
                onSerializeObject(writer);
        }

        /// <summary>
        /// Reads the layout written by Serialize; the GetAll case stops right after the request
        /// type byte.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            RequestType = (RequestEnum)reader.ReadByte();

            switch (RequestType)
            {
                case RequestEnum.GetAll:
                    return;

                case RequestEnum.AddUpdateMultiple:
                    {
                        int count = reader.ReadInt32();
                        var result = new List<ObjectBase<IDENT>>();

                        for (int i = 0; i < count; i++)
                        {
                            ObjectType objType = (ObjectType)reader.ReadInt32();
                            // ObjectDeserializer creates the concrete object from the type code;
                            // the cast throws if the result is not an ObjectBase<IDENT>.
                            result.Add((ObjectBase<IDENT>)ObjectDeserializer.Instance.CreateObject(objType, reader));
                        }

                        Objects = result;
                    }
                    return;

                default:
                    {
                        ObjectType objType = (ObjectType)reader.ReadInt32();
                        Object = (ObjectBase<IDENT>)ObjectDeserializer.Instance.CreateObject(objType, reader);

                        // A false flag leaves the list null, so IsCustomFieldsChanged stays false
                        // on the receiving side.
                        if (reader.ReadBoolean())
                        {
                            CustomFields = new List<FieldValuePair>();
                            CustomFields.Deserialize(reader);
                        }

                        if (reader.ReadBoolean())
                        {
                            LogicalGroups = new List<int>();
                            LogicalGroups.Deserialize(reader);
                        }

                        // Subclass data is read last, matching onSerializeObject being written
                        // after the base fields.
                        onDeserializeObject(reader);
                    }
                    return;
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Writes nothing by default; an override adds request-specific fields and needs a matching
        /// onDeserializeObject that reads them in the same order.
        /// </summary>
        protected virtual void onSerializeObject(BinaryWriter writer)
        {
        }

        /// <summary>Когда объект делает процесс десериализации у себя, то он должен обязательно либо сделать какоето действие либо сохранить некий член класса.
        /// Во всех других случаях функция десериализации теряет свой смысл, так как объект по сути не может использоваться.</summary>
        protected virtual void onDeserializeObject(BinaryReader reader)
        {
        }
        #endregion
    }

    /// <summary>
    /// Fixes the identifier type to int and forwards each constructor unchanged.
    /// </summary>
    public abstract class BaseObjectRequest<T> : BaseObjectRequest<int, T>
        where T : class, IObjectBase<int>
    {
        protected BaseObjectRequest()
        {
        }

        protected BaseObjectRequest(RequestEnum requestType, T obj)
            : base(requestType, obj)
        {
        }

        protected BaseObjectRequest(RequestEnum requestType, IEnumerable<T> objects)
            : base(requestType, objects)
        {
        }

        protected BaseObjectRequest(T obj, List<int> logicalGroups)
            : base(obj, logicalGroups)
        {
        }

        protected BaseObjectRequest(T obj, List<FieldValuePair> customFields)
            : base(obj, customFields)
        {
        }

        protected BaseObjectRequest(T obj, List<FieldValuePair> customFields, List<int> logicalGroups)
            : base(obj, customFields, logicalGroups)
        {
        }
    }

    /// <summary>
    /// Typed base: derived classes supply Command, and Object and Objects are exposed as T.
    /// </summary>
    public abstract class BaseObjectRequest<IDENT, T> : ObjectRequest<IDENT>
        where T : class, IObjectBase<IDENT>
    {
        public abstract override CommandEnum Command { get; }

        /// <summary>
        /// These constructors call base() instead of the command-taking ObjectRequest constructors,
        /// because Command comes from the derived class's override.
        /// </summary>
        protected BaseObjectRequest()
            : base()
        {
            RequestType = RequestEnum.GetAll;
        }

        protected BaseObjectRequest(RequestEnum requestType, T obj)
            : base()
        {
            RequestType = requestType;
            Object = obj;
        }

        protected BaseObjectRequest(RequestEnum requestType, IEnumerable<T> objects)
            : base()
        {
            RequestType = requestType;
            Objects = objects;
        }

        protected BaseObjectRequest(T obj, List<int> logicalGroups)
            : this(RequestEnum.AddUpdate, obj)
        {
            if (logicalGroups != null)
            {
                LogicalGroups = new List<int>(logicalGroups.Count);
                LogicalGroups.AddRange(logicalGroups);
            }
        }

        protected BaseObjectRequest(T obj, List<FieldValuePair> customFields)
            : this(RequestEnum.AddUpdate, obj)
        {
            CustomFields = customFields;
        }

        protected BaseObjectRequest(T obj, List<FieldValuePair> customFields, List<int> logicalGroups)
            : this(obj, customFields)
        {
            if (logicalGroups != null)
            {
                LogicalGroups = new List<int>(logicalGroups.Count);
                LogicalGroups.AddRange(logicalGroups);
            }
        }

        /// <summary>
        /// Hides the untyped Object; the getter returns null if the stored object is not a T, and
        /// only derived classes can set it.
        /// </summary>
        public new T Object
        {
            get { return base.Object as T; }
            protected set { base.Object = value; }
        }

        /// <summary>
        /// The getter filters with OfType&lt;T&gt;, so stored objects of other types are skipped
        /// instead of raising an error.
        /// </summary>
        public new IEnumerable<T> Objects
        {
            get { return base.Objects.OfType<T>(); }
            protected set { base.Objects = value; }
        }
    }
}
