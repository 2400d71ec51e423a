/*
 * Wraps a PhoneContact with a RequestEnum request type through BaseObjectRequest, which supplies
 * serialization. This class adds only the command value.
 */
using CylaVan.Objects.Sip;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipPhoneContactRequest : BaseObjectRequest<PhoneContact>
    {
        public SipPhoneContactRequest()
        {
        }

        public SipPhoneContactRequest(RequestEnum requestType, PhoneContact obj) : base(requestType, obj)
        {
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.SipPhoneContact; }
        }
    }
}
