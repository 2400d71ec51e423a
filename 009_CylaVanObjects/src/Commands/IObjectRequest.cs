/*
 * Adds to the request contract a request kind, either a single object or a sequence of objects,
 * and the custom field values and logical group ids that go with them.
 */
using CylaVan.Objects.CustomFields;
using BelneLin.Common;
using System.Collections.Generic;

namespace CylaVan.Objects.Commands
{
    public interface IObjectRequest : IRequest
    {
        RequestEnum RequestType { get; set; }
        ISerializableObjectExt Object { get; set; }
        IEnumerable<ISerializableObjectExt> Objects { get; set; }

        List<FieldValuePair> CustomFields { get; set; }
        List<int> LogicalGroups { get; set; }
    }
}
