namespace CylaVan.Objects.Chat.DTOs
{
    /// <summary>
    /// A chat transfer object; the caches key on it.
    /// </summary>
    public interface IDTO
    {
        long UID { get; }
    }
}
