/*
 * NSException whose code is always ExceptionCodes.NotConfirmed; without a message, the text comes
 * from EnumHelper.Format applied to that code.
 */
using BelneLin.Common;

namespace BelneLin.Exceptions
{
    public class NotConfirmedException : NSException
    {
        public NotConfirmedException()
            : this(EnumHelper.Format(ExceptionCodes.NotConfirmed))
        {
        }

        public NotConfirmedException(string message)
            : base(ExceptionCodes.NotConfirmed, message)
        {
        }
    }
}
