/*
 * Describes an action that writes to a virtual Modbus device: device id, register address, value,
 * target table, and where the address and value come from. Version 2 is written as version byte,
 * device id as an int, address and value as two bytes each, then table, address source and value
 * source as one byte each.
 */
using System;
using System.IO;
using CylaVan.Objects.Modbus;

namespace CylaVan.Objects.Policy.EventManager.EventActions
{
    public class EventActionVirtualModbusDevice : EventAction
    {
        const byte C_VERSION = 2;

        public ModbusTable Table { get; set; } = ModbusTable.HoldingRegisters;

        public EventActionVirtualModbusDevice()
        { }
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
            get { return ActionType.VirtualModbus; }
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);

            writer.Write(VirtualModbusDeviceId);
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

            // A version 1 stream has no value-source byte, so ValueType stays as it was, which is
            // Manual on a new object.
            if (version > 1)
                ValueType = (ValueSource)reader.ReadByte();
        }

        /// <summary>
        /// Implicit values: Manual 0, BeaconId 1, MapRegionId 2.
        /// </summary>
        public enum ValueSource
        {
            Manual = 0,
            BeaconId,
            MapRegionId
        }

        /// <summary>
        /// Manual 0 and RadioId 1, stored as a byte.
        /// </summary>
        public enum AddressSource
        {
            Manual = 0,
            RadioId
        }
    }
}
