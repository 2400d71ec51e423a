using System;
using System.Windows.Forms;
using BelneLin.Network;

namespace CylaVan.ClientAPI
{
    /// <summary>
    /// Carries the result of comparing client and server versions for a console application, and
    /// tells the caller whether to upgrade or to go on to log in.
    /// </summary>
    public class UpgradeValidationInfo
    {
        /// <summary>
        /// Тип обновляемого приложения
        /// </summary>
        public UpgradeClient.ConsoleApplicationType TargetAppType { get; set; }

        /// <summary>
        /// Версия сервера
        /// </summary>
        public Version ServerVersion { get; set; }

        /// <summary>
        /// Версия клиента
        /// </summary>
        public Version CurrnetVersion { get; set; }

        /// <summary>
        /// Версия выбранная для обновления
        /// </summary>
        public Version DefaultVersion { get; set; }

        /// <summary>
        /// Выполнить обновление выбранной версии
        /// </summary>
        public bool UpgradeDefault { get; set; }

        /// <summary>
        /// Признак, указывающий что можно обновить
        /// </summary>
        public bool AllowUpgradeTargetApp { get; set; }

        /// <summary>
        /// Признак, указывающий что можно проходить авторизацию
        /// </summary>
        public bool AllowAutoconnect { get; set; }

        /// <summary>
        /// Признак, указывающий на наличие версии
        /// </summary>
        public bool VersionExists { get; set; }

        /// <summary>
        /// Имя файла, используемый в обновлении
        /// </summary>
        public string AppFileName { get; set; }
    }
}
