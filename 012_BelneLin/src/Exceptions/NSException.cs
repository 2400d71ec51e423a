/*
 * Exception that carries an ExceptionCodes value with its message; the code is set once at
 * construction and read through ErrorCode.
 */
using System;

namespace BelneLin.Exceptions
{
    public class NSException : Exception
    {
        private ExceptionCodes m_errorCode;

        public NSException(ExceptionCodes errorCode, string message) 
            : base(message)
        {
            m_errorCode = errorCode;
        }

        public ExceptionCodes ErrorCode
        {
            get { return m_errorCode; }
        }
    }
}
