using System.IO;

using BelneLin.Network;


namespace CylaVan.Objects.Commands
{
    /// <summary>Ответ, который содержит идентификатор объекта сервера</summary>
    public class AddUpdateResponse : ResponseBase
    {
        #region Properties
        /// <summary>Идентификатор объекта в свойствах сервера</summary>
        private int m_objectId;

        /// <summary>Идентификатор объекта в базе данных</summary>
        public int ObjectId
        {
            get { return m_objectId; }
            set { m_objectId = value; }
        }
        #endregion

        #region Protected methods
        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_objectId);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            m_objectId = reader.ReadInt32();
        }
        #endregion
    }
}
