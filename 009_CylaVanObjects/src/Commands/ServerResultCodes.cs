/*
 * 32-bit result codes where 0 means unsupported and 1 success. The trailing names are aliases: OK,
 * Ok and Success equal 1, Cancel equals 2, and Error and Failed equal 3.
 */
namespace CylaVan.Objects.Commands
{
    public enum ServerResultCodes : uint
    {
        UnsupportedCode = 0,
        SuccessCode,
        CancelledCode,
        ServerErrorCode,
        ExceptionOccured,
        AuthenticationRequired,
        InvalidAuthorization,
        BadRequest,
        RequestIsAccepted,
        RequireMFA,
        MfaRegisterRequired,
        OK = SuccessCode,
        Ok = SuccessCode,
        Success = SuccessCode,
        Error = ServerErrorCode,
        Failed = ServerErrorCode,
        Cancel = CancelledCode,
    }
}
