/*
 * Signals that the server is in read-only mode, reported under the database exception code.
 */
using CylaVan.Objects.Properties;
using BelneLin.Exceptions;

namespace CylaVan.Objects.Exceptions {
    public class ReadOnlyModeException : NSException
    {
        public ReadOnlyModeException() : base(ExceptionCodes.Database, Resources.Info_ServerInReadOnlyMode)
        {
            
        }
    }
}
