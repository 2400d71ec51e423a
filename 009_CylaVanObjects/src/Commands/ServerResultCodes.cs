namespace CylaVan.Objects.Commands
{
    /// <summary>
    /// Backed by uint; the default value 0 means unsupported, not success.
    /// </summary>
    public enum ServerResultCodes : uint
    {
        UnsupportedCode = 0,
        SuccessCode,
        CancelledCode,
        ServerErrorCode,
        ExceptionOccured,
        AuthenticationRequired,
        InvalidAuthorization
    }
}
