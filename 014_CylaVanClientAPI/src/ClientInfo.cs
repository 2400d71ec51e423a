using System;
using System.IO;
using BelneLin.Application;
using BelneLin.Common;
using BelneLin.Network;
using Environment = BelneLin.Application.Environment;

namespace CylaVan.ClientAPI
{
    /// <summary>
    /// Данные клиентского приложения
    /// </summary>
    class ClientInfo: ISerializableObject
    {
        /// <summary>
        /// Имя машины
        /// </summary>
        public String HostName 
        {
            get { return Environment.MachineName; }
        }
        
        /// <summary>
        /// Имя пользователя
        /// </summary>
        public String LoginName 
        {
            get
            {
                return Environment.UserName;
            }
        }

        /// <summary>
        /// сериализация
        /// </summary>
        /// <param name="writer"></param>
        public void Serialize(BinaryWriter writer)
        {
            // Write order is host name then login name; the reader on the other side must match
            // this order.
            writer.Write(HostName);
            writer.Write(LoginName);
        }
        
        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="reader"></param>
        public void Deserialize(BinaryReader reader)
        {
        }
    }
}
