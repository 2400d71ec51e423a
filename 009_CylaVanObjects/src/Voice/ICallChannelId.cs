/*
 * Three read-only Guids identifying a call channel's system, service and session.
 */
using System;

namespace CylaVan.Objects.Voice
{
    public interface ICallChannelId
    {        
        Guid SystemId { get; }
        Guid ServiceId { get; }
        Guid SessionId { get; }
    }
}
