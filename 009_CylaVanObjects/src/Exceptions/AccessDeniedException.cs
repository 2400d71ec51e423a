/*
 * Signals refused access, using the access-denied exception code and a localized resource message;
 * it takes no arguments.
 */
using CylaVan.Objects.Properties;
using BelneLin.Exceptions;

namespace CylaVan.Objects.Exceptions {
    public class AccessDeniedException : NSException
    {
        public AccessDeniedException() : base(ExceptionCodes.AccessDeniedWrongUserOrRights, Resources.Info_AccessDenied)
        {
            
        }
    }
}
