/*
 * Exception for a failed object load, carrying only a message.
 */
using System;

namespace BelneLin.Exceptions
{
    public class ObjectLoadException : Exception
    {
        public ObjectLoadException(string message) 
            : base(message) 
        {
        }
    }
}
