/*
 * Typed collection of TLMProfile objects, with all behaviour inherited from ObjectCollectionBase.
 */
using GALVETIX.Lock;
using BelneLin;
using BelneLin.Common;
using BelneLin.Helpers;

namespace CylaVan.Objects.Telemetry
{
    public class TlmProfileCollection : ObjectCollectionBase<TLMProfile> { }
}
