/*
 * Carries a list of server objects back in a response. OnSerialize writes the count, then an int
 * type code and each object's payload; OnDeserialize reads the same layout and rebuilds each
 * object through ObjectDeserializer.
 */
using System.Collections.Generic;
using System.IO;

using CylaVan.Objects.Serialization;
using BelneLin.Common;
using BelneLin.Network;


namespace CylaVan.Objects.Commands
{
    public class BaseObjectResponse<T> : BaseObjectResponse<int, T> where T : ObjectBase<int>
    {
        public BaseObjectResponse()
        {
        }
    }

    /// <summary>Ответ который содержит список объектов сервера.</summary>
    public class BaseObjectResponse<IDENT, T> : ResponseBase
        where T : ObjectBase<IDENT>
    {
        #region Properties
        /// <summary>Список объектов сервера</summary>
        private readonly List<T> m_objects = new List<T>();

        /// <summary>
        /// Read-only reference; callers fill the response by adding to this list.
        /// </summary>
        public List<T> Objects
        {
            get { return m_objects; }
        }
        #endregion

        #region Protected methods
        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_objects.Count);

            foreach (T obj in m_objects)
            {
                writer.Write((int)obj.ObjectType);
                obj.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Clearing first stops a reused response from keeping objects from an earlier read.
            m_objects.Clear();

            int count = reader.ReadInt32();

            for (int i = 0; i < count; ++i)
            {
                ObjectType objType = (ObjectType)reader.ReadInt32();
                // The cast throws if the deserializer returns an object that is not a T.
                T obj = (T)ObjectDeserializer.Instance.CreateObject(objType, reader);
                m_objects.Add(obj);
            }
        }
        #endregion
    }
}
