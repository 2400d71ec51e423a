using BelneLin.Common;
using BelneLin.Network;

using CylaVan.Objects.CustomFields;

namespace CylaVan.Objects.Commands.CustomFields
{
    /// <summary>
    /// [CMD: GET_CUSTOM_FIELD_VALUE]
    /// [DSC: Client to Server: Get custom field value request.]
    /// </summary>
    public class GetCustomFieldValueRequest : BaseObjectRequest<CustomFieldValue>
    {
        /// <summary>
        /// The base class carries the request type and the value object.
        /// </summary>
        public GetCustomFieldValueRequest(RequestEnum requestType, CustomFieldValue obj) : base(requestType, obj)
        {

        }

        public GetCustomFieldValueRequest() : base()
        {

        }

        public override CommandEnum Command => CommandEnum.GET_CUSTOM_FIELD_VALUE;
    }
}
