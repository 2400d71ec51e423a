using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Modbus.SCADA {
    /// <summary>
    /// Запрос на получении запросов для SCADA.
    /// </summary>
    public class GetScadaQueriesRequest : RequestBase {
        /// <summary>
        /// Команда.
        /// </summary>
        /// <value>The command.</value>
        public override CommandEnum Command {
            // Carries no payload, so only the command identifies the request.
            get { return CommandEnum.GetScadaQueriesRequest; }
        }

        /// <summary>
        /// Сериализует данные запроса в бинарный поток.
        /// </summary>
        public override void Serialize(BinaryWriter writer) {
        }

        /// <summary>
        /// Десериализует данные запроса из бинарного потока.
        /// </summary>
        public override void Deserialize(BinaryReader reader) {
        }
    }
}
