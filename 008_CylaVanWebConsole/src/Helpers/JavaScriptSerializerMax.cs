/*
 * Serializer whose MaxJsonLength is int.MaxValue, lifting the default JSON length limit.
 */
using System.Web.Script.Serialization;

namespace CylaVan.WebConsole.Helpers
{
    public class JavaScriptSerializerMax : JavaScriptSerializer
    {
        public JavaScriptSerializerMax() { MaxJsonLength = int.MaxValue; }
    }
}
