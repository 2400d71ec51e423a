/*
 * Exception type that carries only a caller-supplied message text.
 */
using System;

namespace BelneLin.Exceptions
{
    public class RepeaterMessageNotConfirmedException : Exception
    {
        public RepeaterMessageNotConfirmedException(string message) : base(message)
        {
        }
    }
}
