/*
 * Reply to a connection test: a success flag, with error text sent only when the test failed.
 */
using CylaVan.Objects.Commands;

namespace CylaVan.Objects.Commands.BeaconFirebird
{
    public class TestFirebirdConnectionResponse : ResponseBase
    {
        string m_error = string.Empty;

        public bool Success { get; set; }

        public string Error
        {
            get { return m_error; }
            set { m_error = value; }
        }

        protected override void OnSerialize(System.IO.BinaryWriter writer)
        {
            writer.Write(Success);
            // The error string is written only on failure, and OnDeserialize mirrors this. On
            // success, Error keeps its current value, which is empty on a new instance.
            if (!Success)
            {
                writer.Write(m_error);
            }
        }

        protected override void OnDeserialize(System.IO.BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            if (!Success)
            {
                m_error = reader.ReadString();
            }
        }
    }
}
