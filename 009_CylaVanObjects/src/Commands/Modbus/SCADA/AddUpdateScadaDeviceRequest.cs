using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.SCADA;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Modbus.SCADA {
    /// <summary>
    /// Запрос на добавление, изменение устройств.
    /// </summary>
    public class AddUpdateScadaDeviceRequest : RequestBase {
        /// <summary>
        /// Null until assigned. Serialize needs a non-null list.
        /// </summary>
        private List<RequestedScadaTag> m_quieries;

        /// <summary>
        /// Команда.
        /// </summary>
        /// <value>The command.</value>
        public override CommandEnum Command {
            get { return CommandEnum.AddUpdateScadaDeviceRequest; }
        }

        /// <summary>
        /// устройства.
        /// </summary>
        /// <value>The quieries.</value>
        public List<RequestedScadaTag> quieries {
            get { return m_quieries; }
            set { m_quieries = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddUpdateScadaDeviceRequest"/> class.
        /// </summary>
        public AddUpdateScadaDeviceRequest() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddUpdateScadaDeviceRequest"/> class.
        /// </summary>
        /// <param name="quiries">The quiries.</param>
        public AddUpdateScadaDeviceRequest(List<RequestedScadaTag> quiries) { m_quieries = quiries; }

        /// <summary>
        /// Сериализует данные запроса в бинарный поток.
        /// </summary>
        public override void Serialize(BinaryWriter writer) {
            // Wire layout: an Int32 count followed by each query. A count of zero gives an empty
            // list on the receiving side.
            writer.Write(m_quieries.Count);
            foreach(var device in m_quieries){
                device.Serialize(writer);
            }
        }

        /// <summary>
        /// Десериализует данные запроса из бинарного потока.
        /// </summary>
        public override void Deserialize(BinaryReader reader) {
            var count = reader.ReadInt32();
            // Replaced rather than cleared, so a list that was passed in earlier is left
            // unchanged.
            m_quieries = new List<RequestedScadaTag>();
            for (int i = 0; i < count; i++) {
                m_quieries.Add(new RequestedScadaTag(reader));
            }

        }
    }
}
