/*
 * Carries a request about configuration objects: a request kind, a command, either one object or a
 * batch, and optional custom fields and logical group ids. The constructors fill these for the
 * common cases. Serialize writes them and Deserialize reads them back, and the layout depends on
 * the leading request-kind byte. Each object is written by its own Serialize after an int type
 * code, and is rebuilt from that code through ObjectDeserializer. Subclasses can add their own
 * payload through the two protected hooks, which run only for single-object kinds, after the
 * common fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BelneLin.Network;
using BelneLin.Helpers;
using BelneLin;
using CylaVan.Objects.Serialization;
using BelneLin.Common;
using CylaVan.Objects.CustomFields;

namespace CylaVan.Objects.Commands
{
    /// <summary>
    /// Запрос к серверу по объектам конфигурации.
    /// </summary>
    public class ObjectRequest : RequestBase
    {
        public ObjectRequest()
            : base()
        {
        }

        /// <summary>
        /// Uses GetAll as the kind, so Serialize skips the subclass hook and Deserialize reads
        /// nothing after the kind byte.
        /// </summary>
        public ObjectRequest(CommandEnum command)
            : this()
        {
            RequestType = RequestEnum.GetAll;
            Command = command;
        }

        public ObjectRequest(CommandEnum command, RequestEnum requestType, ObjectBase obj)
            : this()
        {
            RequestType = requestType;
            Object = obj;
            Command = command;
        }

        public ObjectRequest(CommandEnum command, RequestEnum requestType, IEnumerable<ObjectBase> objects)
            : this()
        {
            RequestType = requestType;
            Objects = objects;
            Command = command;
        }

        /// <summary>
        /// Always sets the kind to AddUpdate, and CustomFields stays null, so its flag goes out as
        /// false.
        /// </summary>
        public ObjectRequest(CommandEnum command, ObjectBase obj, List<int> logicalGroups)
            : this(command, RequestEnum.AddUpdate, obj)
        {
            // A null list leaves LogicalGroups null and IsLogicalGroupsChanged false. Otherwise
            // the ids are copied, so later edits to the caller's list do not reach the request.
            if (logicalGroups != null)
            {
                LogicalGroups = new List<int>(logicalGroups.Count);
                this.LogicalGroups.AddRange(logicalGroups);
            }
        }

        /// <summary>
        /// The custom field list is kept by reference, not copied. An empty list still counts as
        /// changed, because only null means unchanged.
        /// </summary>
        public ObjectRequest(CommandEnum command, ObjectBase obj, List<FieldValuePair> customFields)
            : this(command, RequestEnum.AddUpdate, obj)
        {
            CustomFields = customFields;
        }

        public ObjectRequest(CommandEnum command, ObjectBase obj,
            List<FieldValuePair> customFields, List<int> logicalGroups)
            : this(command, obj, customFields)
        {
            if (logicalGroups != null)
            {
                LogicalGroups = new List<int>(logicalGroups.Count);
                this.LogicalGroups.AddRange(logicalGroups);
            }
        }

        #region Properties.

        /// <summary>
        /// Тип запроса
        /// </summary>
        public RequestEnum RequestType { get; internal set; }

        /// <summary>
        /// Запрашиваемая команда.
        /// </summary>
        public override CommandEnum Command { get; }

        /// <summary>
        /// Тип запрашиваемого объекта.
        /// </summary>
        public ObjectBase Object { get; internal set; }

        /// <summary>
        /// Список запрашиваемых объектов.
        /// </summary>
        public IEnumerable<ObjectBase> Objects { get; internal set; }

        /// <summary>
        /// Коллекция пользовательских полей.
        /// </summary>
        public List<FieldValuePair> CustomFields { get; internal set; }

        /// <summary>
        /// Признак изменения или отправки пользовательских полей.
        /// </summary>
        public bool IsCustomFieldsChanged
        {
            get
            {
                return CustomFields != null;
            }
        }

        /// <summary>
        /// Коллекция логических групп, в которые требуется добавить/удалить объект.
        /// </summary>
        public List<int> LogicalGroups { get; internal set; }

        /// <summary>
        /// Признак изменения или отправки логических групп.
        /// </summary>
        public bool IsLogicalGroupsChanged
        {
            get
            {
                return LogicalGroups != null;
            }
        }

        #endregion

        #region Public methods.

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((byte)RequestType);
            // A batch is laid out as an int count and then, for each object, its int type code
            // followed by its own data.
            if (RequestType == RequestEnum.AddUpdateMultiple)
            {
                if (Objects == null)
                {
                    throw new NullReferenceException("Objects collection is null.");
                }
                // Count() and the foreach each walk the sequence, so Objects must yield the same
                // items both times or the count will not match the entries written.
                writer.Write(Objects.Count());
                foreach (var obj in Objects)
                {
                    writer.Write((int)(obj.ObjectType));
                    obj.Serialize(writer);
                }
            }
            else
            {
                // When Object is null nothing is written for it, and the next value is the
                // custom-field flag.
                if (Object != null)
                {
                    writer.Write((int)(Object.ObjectType));
                    Object.Serialize(writer);
                }
                // Each optional collection is preceded by a bool presence flag, and the list
                // follows only when the flag is true.
                writer.Write(IsCustomFieldsChanged);
                CustomFields?.Serialize(writer);
                writer.Write(IsLogicalGroupsChanged);
                LogicalGroups?.Serialize(writer);
                // The subclass hook runs last and is skipped for GetAll, and also for
                // AddUpdateMultiple, which takes the other branch.
                if (RequestType != RequestEnum.GetAll)
                {
                    onSerializeObject(writer);
                }
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            // The first byte selects the layout: GetAll carries nothing more, AddUpdateMultiple
            // carries a counted batch, and every other kind carries one object with optional
            // collections.
            RequestType = (RequestEnum)reader.ReadByte();
            switch (RequestType)
            {
                case RequestEnum.GetAll:
                    break;
                case RequestEnum.AddUpdateMultiple:
                    int objCount = reader.ReadInt32();
                    var objects = new List<ObjectBase>();
                    for (int count = 0; count < objCount; count++)
                    {
                        var objType = (ObjectType)reader.ReadInt32();
                        // ObjectDeserializer builds the concrete object from the type code and
                        // reads its data from the same reader. A zero or negative count leaves
                        // Objects as an empty list.
                        objects.Add((ObjectBase)ObjectDeserializer.Instance.CreateObject(objType, reader));
                    }
                    Objects = objects;
                    break;
                default:
                    var t = (ObjectType)reader.ReadInt32();
                    Object = (ObjectBase)ObjectDeserializer.Instance.CreateObject(t, reader);
                    // Each collection is read only when its flag is true. Otherwise the property
                    // is left as it was, which is null on a freshly constructed request.
                    if (reader.ReadBoolean())
                    {
                        this.CustomFields = new List<FieldValuePair>();
                        this.CustomFields.Deserialize(reader);
                    }
                    if (reader.ReadBoolean())
                    {
                        LogicalGroups = new List<int>();
                        LogicalGroups.Deserialize(reader);
                    }
                    // Reads any subclass payload after the logical groups, the same position where
                    // onSerializeObject writes it.
                    onDeserializeObject(reader);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Extension point for derived requests, and the base writes nothing. Serialize calls it
        /// for every kind except GetAll and AddUpdateMultiple, and Deserialize calls its read
        /// counterpart for those same kinds.
        /// </summary>
        protected virtual void onSerializeObject(BinaryWriter writer)
        {
        }

        protected virtual void onDeserializeObject(BinaryReader reader)
        {
        }
    }
}
