using System;
using System.IO;

namespace GALVETIX.License.UsbKey.Client.Messages
{
    /// <summary>
    /// A request to the key: an opcode and its data; <see cref="SwiftClient"/> frames it.
    /// </summary>
    public class SwiftDeviceOperationRequest
    {
        public SwiftDeviceOperationRequest(SwiftOpcodes opcode, byte[] data)
        {
            Opcode = opcode;
            Data = data ?? new byte[0];
        }

        public SwiftOpcodes Opcode { get; }

        public byte[] Data { get; }

        /// <summary>Builds the reply of this request's kind from the reply data.</summary>
        internal virtual SwiftDeviceOperationReply CreateReply(byte[] data) => new SwiftDeviceOperationReply(Opcode, data);

        public string Dump() => Opcode + " " + BitConverter.ToString(Data);

        /// <summary>Little-endian data built with a BinaryWriter.</summary>
        protected static byte[] Build(Action<BinaryWriter> write)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                    write(writer);
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// A reply from the key: the opcode it answers and its data.
    /// </summary>
    public class SwiftDeviceOperationReply
    {
        public SwiftDeviceOperationReply(SwiftOpcodes opcode, byte[] data)
        {
            Opcode = opcode;
            Data = data ?? new byte[0];
        }

        public SwiftOpcodes Opcode { get; }

        public byte[] Data { get; }

        public string Dump() => Opcode + " " + BitConverter.ToString(Data);
    }
}
