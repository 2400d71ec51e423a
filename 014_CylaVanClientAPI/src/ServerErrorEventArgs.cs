using System;
using System.IO;
using BelneLin.Exceptions;
using BelneLin.Network;

namespace CylaVan.ClientAPI
{
    /// <summary>   
    /// Класс, описывающий данные события, связанного с возвратом ошибки сервером
    /// </summary>
    public class ServerErrorEventArgs : EventArgs
    {
        private ExceptionCodes m_errorCode;
        private string m_errorText;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="reader">Объект чтения</param>
        public ServerErrorEventArgs(BinaryReader reader)
        {
            // Reads the same layout as an Error reply: a UInt16 code, then a length-prefixed
            // string.
            m_errorCode = (ExceptionCodes)reader.ReadUInt16();
            m_errorText = reader.ReadString();
        }

        /// <summary>
        /// Конструктор для локальных случаев
        /// </summary>
        /// <param name="errorCode">Код ошибки</param>
        /// <param name="errorText">Текст ошибки</param>
        public ServerErrorEventArgs(ExceptionCodes errorCode, string errorText)
        {
            // Used when an error is raised locally and no server stream exists to read.
            m_errorCode = errorCode;
            m_errorText = errorText;
        }

        /// <summary>
        /// Код ошибки
        /// </summary>
        public ExceptionCodes ErrorCode
        {
            get
            {
                return m_errorCode;
            }
        }

        /// <summary>
        /// Текст ошибки
        /// </summary>
        public String ErrorText
        {
            get
            {
                return m_errorText;
            }
        }
    }
}
