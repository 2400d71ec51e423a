/*
 * Response base whose body is written and read by BinarySerializerHelper; the Session identifier
 * and the server-side execution time are marked as binary fields. The IBinarySerializable methods
 * are empty virtual defaults for subclasses to override.
 */
using System;
using System.IO;

using BelneLin.Helpers.BinarySerializerHelper;
using BelneLin.Network;


namespace CylaVan.Objects.Commands
{
    public class ImprovedResponseBase : ResponseBase, IBinarySerializable
    {
        [BinaryField]
        public Guid Session { get; set; }

        /// <summary>Время выполнения запроса на сервере</summary>
        [BinaryField]
        public TimeSpan ExecutionTime { get; set; }

        #region IResponse Members
        /// <summary>
        /// Plugs into ResponseBase's OnSerialize and OnDeserialize hooks rather than overriding
        /// Serialize directly.
        /// </summary>
        protected override void OnSerialize(BinaryWriter writer)
        {
            BinarySerializerHelper.Serialize(this, writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            BinarySerializerHelper.Deserialize(this, reader);
        }
        #endregion

        #region IBinarySerializable Members
        public virtual void BinarySerialize(BinaryWriter binaryWriter)
        {
        }

        public virtual void BinaryDeserialize(BinaryReader binaryReader)
        {
        }
        #endregion
    }
}
