using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.SCADA;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Modbus.SCADA {
    /// <summary>
    /// Запрос на запись значения в тег устройства.
    /// </summary>
    public class SendCommandScadaDeviceRequest : RequestBase {
        /// <summary>
        /// Null until set through the constructor, the setter or Deserialize.
        /// </summary>
        private List<ScadaTagValueInfo> m_commands;

        /// <summary>
        /// Команда.
        /// </summary>
        /// <value>The command.</value>
        public override CommandEnum Command {
            get { return CommandEnum.SendCommandScadaDeviceRequest; }
        }

        /// <summary>
        /// Команды на запись.
        /// </summary>
        /// <value>The commands.</value>
        public List<ScadaTagValueInfo> Commands {
            get { return m_commands; }
            set { m_commands = value; }
        }

        /// <summary>
        /// Travels first on the wire, ahead of the command list.
        /// </summary>
        public bool ForceWrite { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SendCommandScadaDeviceRequest"/> class.
        /// </summary>
        public SendCommandScadaDeviceRequest() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SendCommandScadaDeviceRequest"/> class.
        /// </summary>
        /// <param name="commands">The commands.</param>
        public SendCommandScadaDeviceRequest(List<ScadaTagValueInfo> commands, bool forceWrite = false) {
            m_commands = commands;
            ForceWrite = forceWrite;
        }

        /// <summary>
        /// Сериализует данные запроса в бинарный поток.
        /// </summary>
        public override void Serialize(BinaryWriter writer) {
            // Order: ForceWrite flag, Int32 count, then the entries. Commands must not be null, or
            // reading Count throws.
            writer.Write(ForceWrite);
            writer.Write(m_commands.Count);
            foreach (var device in m_commands) {
                device.Serialize(writer);
            }
        }

        /// <summary>
        /// Десериализует данные запроса из бинарного потока.
        /// </summary>
        public override void Deserialize(BinaryReader reader) {
            ForceWrite = reader.ReadBoolean();
            var count = reader.ReadInt32();
            // A fresh list replaces any previous one. It is never merged with it.
            m_commands = new List<ScadaTagValueInfo>();
            for (int i = 0; i < count; i++) {
                m_commands.Add(new ScadaTagValueInfo(reader));
            }
        }
    }
}
