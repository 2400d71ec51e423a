/*
 * Picks the job text source: Subject is 0 and Body is 1.
 */
namespace CylaVan.Objects.Policy.Hotsos
{
    #region Enums

    public enum JobTextSource
    {
        Subject,
        Body,
    }

    #endregion
}
