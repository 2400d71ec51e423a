/*
 * Carries one attachment in a mobile chat request. The shorter constructor starts a new session
 * Guid and chains to the full one.
 */
using CylaVan.Objects.Messages;
using BelneLin.Objects;
using System;

namespace CylaVan.Objects.Chat.Requests.Mobile
{
    public sealed class CreateAttachmentRequest : ChatHardAPIRequestBase
    {
        public readonly AttachInfo Attachment;

        public CreateAttachmentRequest(ContactInfo client, int clientSessionId, AttachInfo attachment, object payload = null)
            : this(Guid.NewGuid(), client, clientSessionId, attachment, payload)
        { }

        /// <summary>
        /// The attachment is stored as given; only the session, client, client session id and
        /// payload go to the base class.
        /// </summary>
        public CreateAttachmentRequest(Guid session, ContactInfo client, int clientSessionId, AttachInfo attachment, object payload = null)
            : base(session, client, clientSessionId, payload) => Attachment = attachment;
    }
}
