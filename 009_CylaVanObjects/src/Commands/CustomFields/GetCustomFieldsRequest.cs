using BelneLin.Common;
using BelneLin.Network;

using CylaVan.Objects.CustomFields;

namespace CylaVan.Objects.Commands.CustomFields
{
       /// <summary>
    /// [CMD: GET_CUSTOM_FIELD]
    /// [DSC: Client to Server: Get custom field request.]
    /// </summary>
    public class GetCustomFieldsRequest : BaseObjectRequest<CustomField>
    {
        /// <summary>
        /// Payload handling comes from BaseObjectRequest; this type only fixes the command.
        /// </summary>
        public GetCustomFieldsRequest(RequestEnum requestType, CustomField obj) : base(requestType, obj)
        {

        }

        public GetCustomFieldsRequest() : base()
        {

        }

        public override CommandEnum Command => CommandEnum.GET_CUSTOM_FIELD;
    }
}
