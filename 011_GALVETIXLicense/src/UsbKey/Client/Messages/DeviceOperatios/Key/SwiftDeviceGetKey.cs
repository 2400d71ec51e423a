namespace GALVETIX.License.UsbKey.Client.Messages.DeviceOperatios.Key
{
    /// <summary>
    /// Key challenge: data = time guard (u16), session id (u32), public key (u32). A time guard of 0
    /// ends the session.
    /// </summary>
    public class SwiftDeviceGetKeyRequest : SwiftDeviceOperationRequest
    {
        public SwiftDeviceGetKeyRequest(ushort timeGuard, uint sessionId, uint publicKey)
            : base(SwiftOpcodes.GetKeyReport, Build(w => { w.Write(timeGuard); w.Write(sessionId); w.Write(publicKey); }))
        {
        }

        internal override SwiftDeviceOperationReply CreateReply(byte[] data) => new SwiftDeviceGetKeyReply(data);
    }

    /// <summary>
    /// Key answer: data = time guard (u16: seconds the key stays held by another session, 0 when
    /// free), CRC-16 of the plain key report (u16), then the enciphered key report.
    /// </summary>
    public class SwiftDeviceGetKeyReply : SwiftDeviceOperationReply
    {
        public SwiftDeviceGetKeyReply(byte[] data) : base(SwiftOpcodes.GetKeyReport, data)
        {
            TimeGuard = SwiftFormatter.ReadLeUInt16(Data, 0);
            Crc = SwiftFormatter.ReadLeUInt16(Data, 2);
            Payload = new byte[Data.Length - 4];
            System.Array.Copy(Data, 4, Payload, 0, Payload.Length);
        }

        public ushort TimeGuard { get; }

        public ushort Crc { get; }

        public byte[] Payload { get; }
    }
}
