namespace GALVETIX.Map.OsmDatabase.Download.Objects
{
    /// <summary>
    /// Download state of a region piece; a new piece is Empty.
    /// </summary>
    public enum OsmDownloaderElementStatusEnum
    {
        Empty,
    }
}
