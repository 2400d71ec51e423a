/*
 * Wraps a SipContact and its RequestEnum type in BaseObjectRequest. It adds only the command
 * value, and the payload comes from the base.
 */
using CylaVan.Objects.Sip;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipPhoneUserRequest : BaseObjectRequest<SipContact>
    {
        public SipPhoneUserRequest()
        {
        }

        public SipPhoneUserRequest(RequestEnum requestType, SipContact obj) : base(requestType, obj)
        {
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.SipPhoneUser; }
        }
    }
}
