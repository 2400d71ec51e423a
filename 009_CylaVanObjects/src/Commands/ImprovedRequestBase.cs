/*
 * Request base whose serialization is handed entirely to BinarySerializerHelper, with the Session
 * identifier marked as a binary field; the IBinarySerializable methods are empty virtual defaults
 * that subclasses can override.
 */
using System;
using System.IO;

using BelneLin.Helpers.BinarySerializerHelper;
using BelneLin.Network;


namespace CylaVan.Objects.Commands
{
    public abstract class ImprovedRequestBase : RequestBase, IBinarySerializable
    {
        [BinaryField]
        public Guid Session { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            BinarySerializerHelper.Serialize(this, writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            BinarySerializerHelper.Deserialize(this, reader);
        }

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
