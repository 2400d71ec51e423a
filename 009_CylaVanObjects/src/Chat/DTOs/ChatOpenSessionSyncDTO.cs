/*
 * A DTO with no data; reading its UID always throws InvalidOperationException.
 */
namespace CylaVan.Objects.Chat.DTOs
{
    using System;

    public sealed class ChatOpenSessionSyncDTO : ChatDTOBase
    {
        public override long UID => throw new InvalidOperationException();
    }
}
