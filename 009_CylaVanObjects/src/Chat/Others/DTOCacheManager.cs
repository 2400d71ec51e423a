/*
 * Closes the generic cache over IDTO as one sealed concrete type.
 */
using CylaVan.Objects.Chat.DTOs;

namespace CylaVan.Objects.Chat.Others
{
    public sealed class DTOCacheManager : CacheManager<IDTO>
    { }
}
