using BelneLin.Network;
using System.IO;
using CylaVan.Objects.TelemtryFan;
using CylaVan.Objects.Devices;

namespace CylaVan.Objects.Commands.TelemetryFan
{
    /// <summary>
    /// Запрос на список Telemetry Objects
    /// </summary>
    public class GetTelemetryObjectsRequest : RequestBase
    {
        #region Constructors

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public GetTelemetryObjectsRequest()
            : base()
        {
        }

        #endregion Constructors

        #region RequestBase Members
        /// <summary>
        /// Команда запроса
        /// </summary>
        public override BelneLin.Network.CommandEnum Command => CommandEnum.GetTelemetryObjects;

        /// <summary>
        /// Сериализация объекта в поток
        /// </summary>
        /// <param name="writer">Поток для записи данных</param>
        public override void Serialize(BinaryWriter writer)
        {
        }

        /// <summary>
        /// Десериализация объекта из потока
        /// </summary>
        /// <param name="reader">Поток для чтения данных</param>
        public override void Deserialize(BinaryReader reader)
        {
        }
        #endregion RequestBase Members
    }
}
