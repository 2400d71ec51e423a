/*
 * Contract for one call: identity and mode are fixed, while session, routing and state are
 * settable, with join, reject, break, end and speak controls.
 */
using BelneLin.Objects;
using BelneLin.Status;
using System;
using System.Collections.Generic;

namespace CylaVan.Objects.Voice
{
    public interface ICallView
    {
        Guid Id { get; }
        CallModes Mode { get; }

        CallSessionTypes Type { get; set; }
        Guid SystemId { get; set; }
        SystemTypes SystemType { get; set; }
        Guid ChannelId { get; set; }
        ChannelTypes ChannelType { get; set; }

        CallStates State { get; set; }
        ContactInfo Initiator { get; }
        ContactInfo Recipient { get; set; }
        /// <summary>
        /// Settable, so callers can replace the whole speakers list, not only edit it.
        /// </summary>
        IList<ContactInfo> Speakers { get; set; }

        bool Interruptible { get; }

        /// <summary>
        /// Nullable, so an implementation can report encryption as neither true nor false.
        /// </summary>
        bool? Encrypted { get; }
               
        void Join(ContactInfo contact);
        void Reject();
        void Break();
        void End();

        void StartSpeak();
        void StopSpeak();        
    }
}
