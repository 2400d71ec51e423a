using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace CylaVan.WebConsole.CustomData
{
    /// <summary>
    /// Сервис позиций AVL по MultiSpeak 4.1
    /// </summary>
    [WebService(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    [SoapDocumentService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class AVLPosition : MultiSpeak4.MultiSpeakService
    {
    }
}
