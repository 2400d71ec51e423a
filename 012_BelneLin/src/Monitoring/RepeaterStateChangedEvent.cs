using System;
using System.IO;
using BelneLin.Common;
using BelneLin.Status;

namespace BelneLin.Monitoring
{
    /// <summary>
    /// Описывает событие изминения состояния репитера на сервере
    /// </summary>
    public class RepeaterStateChangedEvent : ISerializableObject
    {
        /// <summary>
        /// Идентификатор репитера
        /// </summary>
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// Состояние репитера
        /// </summary>
        public StateInfo StateInfo
        {
            get;
            set;
        }

        #region ISerializableObject Members

        /// <summary>
        /// Сериализует данные в объект записи <see cref="BinaryWriter"/>
        /// </summary>
        /// <param name="writer">Объект записи</param>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Id.ToByteArray());
            // A boolean flag comes before the optional state: true means null and nothing follows.
            // Deserialize reads in the same order.
            bool isNull = StateInfo == null;
            if (isNull)
            {
                writer.Write(true);
            }
            else
            {
                writer.Write(false);
                StateInfo.Serialize(writer);
            }
        }

        /// <summary>
        /// Десериализует данные из объекта чтения <see cref="BinaryReader"/>
        /// </summary>
        /// <param name="reader">Объект чтения</param>
        public void Deserialize(BinaryReader reader)
        {
            Id = new Guid(reader.ReadBytes(16));
            bool isNull = reader.ReadBoolean();
            if (isNull)
            {
                StateInfo = null;
            }
            else
            {
                StateInfo = new StateInfo();
                StateInfo.Deserialize(reader);
            }
        }

        #endregion
    }

}
