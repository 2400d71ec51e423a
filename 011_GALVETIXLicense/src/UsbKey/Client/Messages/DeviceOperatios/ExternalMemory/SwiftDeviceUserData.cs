namespace GALVETIX.License.UsbKey.Client.Messages.DeviceOperatios.ExternalMemory
{
    /// <summary>Erases the whole user data region (it then reads as 0xFF).</summary>
    public class SwiftDeviceEraseUserDataRequest : SwiftDeviceOperationRequest
    {
        public SwiftDeviceEraseUserDataRequest() : base(SwiftOpcodes.EraseUserDataSector, null) { }
    }

    /// <summary>Reads size bytes from offset: data = offset (u32), size (u32).</summary>
    public class SwiftDeviceReadUserDataRequest : SwiftDeviceOperationRequest
    {
        public SwiftDeviceReadUserDataRequest(uint offset, uint size)
            : base(SwiftOpcodes.ReadUserData, Build(w => { w.Write(offset); w.Write(size); }))
        {
        }

        internal override SwiftDeviceOperationReply CreateReply(byte[] data) => new SwiftDeviceReadUserDataReply(data);
    }

    /// <summary>The bytes read.</summary>
    public class SwiftDeviceReadUserDataReply : SwiftDeviceOperationReply
    {
        public SwiftDeviceReadUserDataReply(byte[] data) : base(SwiftOpcodes.ReadUserData, data) { }

        public byte[] UserDataSector => Data;
    }

    /// <summary>Writes a block: data = address (u32), then the bytes.</summary>
    public class SwiftDeviceWriteUserDataRequest : SwiftDeviceOperationRequest
    {
        public SwiftDeviceWriteUserDataRequest(byte[] payload, uint address)
            : base(SwiftOpcodes.WriteUserData, Build(w => { w.Write(address); w.Write(payload); }))
        {
        }

        internal override SwiftDeviceOperationReply CreateReply(byte[] data) => new SwiftDeviceWriteUserDataReply(data);
    }

    /// <summary>The address written (u32).</summary>
    public class SwiftDeviceWriteUserDataReply : SwiftDeviceOperationReply
    {
        public SwiftDeviceWriteUserDataReply(byte[] data) : base(SwiftOpcodes.WriteUserData, data) { }

        public uint SectorAddress => SwiftFormatter.ReadLeUInt32(Data, 0);
    }
}
