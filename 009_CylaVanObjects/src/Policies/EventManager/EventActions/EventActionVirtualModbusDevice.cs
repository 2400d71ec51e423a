/*
 * Action aimed at a virtual Modbus device with a table, an address and a value, plus two enums
 * that pick where the address and the value come from. All fields follow a version byte in a fixed
 * order, and table and enums are written as single bytes. Version 2 added the value source byte at
 * the end.
 */
using CylaVan.Objects.Modbus;
using System;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionVirtualModbusDevice : EventAction
    {
        private const byte C_VERSION = 2;

        public enum AddressSource
        {
            Manual,
            RadioId
        }

        public enum ValueSource
        {
            Manual,
            BeaconId,
            MapRegionId
        }

        public ModbusTable Table { get; set; } = ModbusTable.HoldingRegisters;

        public EventActionVirtualModbusDevice()
        {
        }

        public EventActionVirtualModbusDevice(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public int VirtualModbusDeviceId { get; set; }

        public UInt16 Address { get; set; }

        public UInt16 Value { get; set; }

        public AddressSource SourceType { get; set; }

        public ValueSource ValueType { get; set; }

        public override ActionType EventType
        {
            get
            {
                return ActionType.VirtualModbus;
            }
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(VirtualModbusDeviceId);
            // Address and Value are 2-byte unsigned values, so a full version 2 record is 1 + 4 +
            // 2 + 2 + 1 + 1 + 1 = 12 bytes.
            writer.Write(Address);
            writer.Write(Value);
            writer.Write((byte)Table);
            writer.Write((byte)SourceType);
            writer.Write((byte)ValueType);
        }

        protected override void deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();
            VirtualModbusDeviceId = reader.ReadInt32();
            Address = reader.ReadUInt16();
            Value = reader.ReadUInt16();
            Table = (ModbusTable)reader.ReadByte();
            SourceType = (AddressSource)reader.ReadByte();
            // Version 1 records end after SourceType, so ValueType keeps its current value. On a
            // fresh instance that is Manual, the first enum member.
            if(version > 1)
            {
                ValueType = (ValueSource)reader.ReadByte();
            }
        }
    }
}
