/*
 * Defines three choices for a copy-error prompt: abort, retry or ignore.
 */
namespace CylaVan.ClientAPI
{
    public enum CopyExceptionDialogResult
    {
        Abort,
        Retry,
        Ignore
    }
}
