/*
 * Response reporting whether an operation succeeded plus a description, written as a bool followed
 * by a length-prefixed string and read back in that order.
 */
using System.IO;

using BelneLin.Network;


namespace CylaVan.Objects.Commands
{
    /// <summary>Ответ, который содержит такую информацию, как саксесс и описание этого саксесса</summary>
    public class ResultResponse : ResponseBase
    {
        /// <summary>Признак успешного выполнения операции</summary>
        public bool Success { get; private set; } = true;

        /// <summary>Описание</summary>
        public string Description { get; private set; } = string.Empty;

        /// <summary>
        /// A default response reports success with an empty description.
        /// </summary>
        public ResultResponse()
        {
        }

        public ResultResponse(bool success, string description)
        {
            Success = success;
            // Null becomes an empty string because BinaryWriter.Write(string) throws on null.
            Description = description ?? string.Empty;
        }

        #region IResponse Members
        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(Success);
            writer.Write(Description);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            Description = reader.ReadString();
        }
        #endregion
    }
}
