using System;
using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Modbus
{
    /// <summary>
    /// Класс, описывающий параметры одной ячейки таблицы модбас
    /// </summary>
    public class ScadaModbusObject: ObjectBase
    {
        /// <summary>
        /// Тип объекта
        /// </summary>
        public override ObjectType ObjectType => ObjectType.AdamModbus;

        /// <summary>
        /// Идентификатор конфигурации, содержащей данную ячейку
        /// </summary>
        private Guid m_configId = Guid.Empty;
        
        /// <summary>
        /// ID изделия, содержащего данную ячейку
        /// </summary>
        public Guid ConfigId
        {
            get { return m_configId; }
            set { m_configId = value; }
        }

        /// <summary>
        /// Таблица модбас, к который относится ячейка (см <see cref="ModbusTable"/>)
        /// </summary>
        private ModbusTable m_dataTable = ModbusTable.HoldingRegisters;
        
        /// <summary>
        /// Id устройства Modbus в сети РТР
        /// </summary>
        public byte SlaveId { get; set; } = 1;

        /// <summary>
        /// Адрес ячейки в таблице
        /// </summary>
        public ushort Address { get; set; }

        /// <summary>
        /// Значение в ячейке
        /// </summary>
        public ushort Value { get; set; }

        /// <summary>
        /// Значение в ячейке кэш
        /// </summary>
        public int PrevValue { get; set; } = -1;

        /// <summary>
        /// Defaults to HoldingRegisters. PrevValue above is an int that starts at -1. That is
        /// outside the ushort range of Value, so the starting cache can never equal any Value.
        /// SlaveId starts at 1.
        /// </summary>
        public ModbusTable DataTable
        {
            get { return m_dataTable; }
            set { m_dataTable = value; }
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>     
        public ScadaModbusObject()
        {}

        /// <summary>
        /// Сериализация объекта
        /// </summary>
        /// <param name="writer"></param>
        public override void Serialize(BinaryWriter writer)
        {
        }

        /// <summary>
        /// Десериализация объекта
        /// </summary>
        /// <param name="reader"></param>
        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
