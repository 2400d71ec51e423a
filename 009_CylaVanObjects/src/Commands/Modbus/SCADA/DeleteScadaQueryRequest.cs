using System.IO;
using CylaVan.Objects.SCADA;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Modbus.SCADA {
    /// <summary>
    /// Запрос на удаление устройств из SCADA.
    /// </summary>
    public class DeleteScadaQueryRequest : RequestBase {
        /// <summary>
        /// Discriminator that selects which payload is written: true for ScadaDevice, false for
        /// CustomTag.
        /// </summary>
        private bool m_IsQueryOrTag;

        /// <summary>
        /// Команда.
        /// </summary>
        /// <value>The command.</value>
        public override CommandEnum Command {
            get { return CommandEnum.DeleteScadaQueryRequest; }
        }


        /// <summary>
        /// Если true - то запрос, иначе - пользовательский тег
        /// </summary>
        public bool IsQueryOrTag {
            get { return m_IsQueryOrTag; }
            set { m_IsQueryOrTag = value; }
        }

        /// <summary>
        /// Запрос на получение данных от устройства. 
        /// </summary>
        /// <value>The scada device.</value>
        private RequestedScadaTag m_ScadaDevice;
        public RequestedScadaTag ScadaDevice
        {
            get { return m_ScadaDevice; }
            set { m_ScadaDevice = value; }
        }

        /// <summary>
        /// Пользовательский тег.
        /// </summary>
        private CustomScadaTag m_CustomTag;
        public CustomScadaTag CustomTag
        {
            get { return m_CustomTag; }
            set { m_CustomTag = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteScadaQueryRequest"/> class.
        /// </summary>
        public DeleteScadaQueryRequest() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteScadaQueryRequest"/> class.
        /// </summary>
        /// <param name="ScadaDevice">The scada device.</param>
        public DeleteScadaQueryRequest(RequestedScadaTag ScadaDevice) { 
            // Setting the flag to true ties this request to the query payload.
            IsQueryOrTag = true;
            m_ScadaDevice = ScadaDevice; }

        public DeleteScadaQueryRequest(CustomScadaTag ScadaDevice) { 
            // Setting the flag to false ties this request to the custom tag payload.
            IsQueryOrTag = false;
            CustomTag = ScadaDevice; }

        /// <summary>
        /// Сериализует данные запроса в бинарный поток.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            // The flag goes first so the reader knows which type follows. The payload it selects
            // must be non-null.
            writer.Write(IsQueryOrTag);
            if (IsQueryOrTag)
                m_ScadaDevice.Serialize(writer);
            else
                m_CustomTag.Serialize(writer);
        }

        /// <summary>
        /// Десериализует данные запроса из бинарного потока.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            // Only the payload named by the flag is restored. The other field keeps its previous
            // value.
            IsQueryOrTag = reader.ReadBoolean();
            if (IsQueryOrTag)
                m_ScadaDevice = new RequestedScadaTag(reader);
            else
                m_CustomTag = new CustomScadaTag(reader);
        }
    }
}
