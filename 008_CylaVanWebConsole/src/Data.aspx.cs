/*
 * Builds a JSON snapshot for background polling of the web console. It obtains the server manager
 * and reads the "type" request value as a byte of RequestDataType flags. It then fills an
 * AllObjects with devices, map polygons and map objects according to the bits that are set. Lists
 * that are not requested keep the empty lists AllObjects starts with. Each call stamps the
 * manager's LastCallback and writes the serialized object as the entire response body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using CylaVan.Objects.Messages;
using CylaVan.WebConsole.WebObjects;
using BelneLin;
using CylaVan.Objects.Map;
using CylaVan.Objects.Devices;
using System.Web.Script.Serialization;

namespace CylaVan.WebConsole
{
    /// <summary>
    /// Страница, выдающая данные в формате json для фонового обновления
    /// </summary>
    public class Data : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            IndividualServerManager manager;

            // When no manager can be obtained, the user is signed out and redirected to the login
            // page, and no JSON is written.
            if (!Settings.GetServerManager(out manager))
            {
                FormsAuthentication.SignOut();
                FormsAuthentication.RedirectToLoginPage();

                return;
            }

            // The Request indexer looks the key up across the query string, form, cookies and
            // server variables, so "type" may come from any of them.
            var type = Request["type"];

            if (type == null)
            {
                throw new Exception("Parameter not found");
            }

            byte requestByte;

            // Byte.TryParse accepts only 0 to 255, so "3" parses, while "256", "-1" or text fails
            // and the request ends with an exception.
            if (!Byte.TryParse(type, out requestByte))
            {
                throw new Exception("Cannot parse parameter");
            }

            var r = new AllObjects();
            // Each flag is tested on its own, so 3 (Radios | Regions) fills devices, polygons and
            // map objects, while 1 fills only devices.
            var request = (RequestDataType)requestByte;

            if ((request & RequestDataType.Radios) != 0)
            {
                // Data for devices
                var devices = manager.Devices.Export();
                // Sorting the exported list before wrapping means the web list keeps the
                // CompareDevicesByStatus order.
                devices.Sort(WebDevice.CompareDevicesByStatus);

                var list = new List<WebDevice>(devices.Count);

                foreach (var d in devices)
                {
                    var device = new WebDevice(d, manager);

                    list.Add(device);
                }

                r.Devices = list;
            }
            if ((request & RequestDataType.Regions) != 0)
            {
                var mpolygons = new List<WebMapPolygon>();
                var mobjects = new List<WebMapObject>();

                // MapObjects holds mixed types; only MapPolygon and MapObjectPolygon entries are
                // turned into web objects, and any other type is skipped.
                foreach (var mpolygonObj in manager.MapObjects)
                {
                    if (mpolygonObj is MapPolygon)
                    {
                        var mpolygon = mpolygonObj as MapPolygon;
                        // Each point is copied into a new MapPoint that carries only latitude and
                        // longitude.
                        var points = new List<MapPoint>(mpolygon.Points.Count);

                        foreach (var mp in mpolygon.Points)
                        {
                            var wmp = new MapPoint(mp.Latitude, mp.Longitude);
                            points.Add(wmp);
                        }

                        mpolygons.Add(new WebMapPolygon(points, mpolygon.Color, (int)mpolygon.FillTransparency));
                    }
                    else if (mpolygonObj is MapObjectPolygon)
                    {
                        var mobject = mpolygonObj as MapObjectPolygon;
                        mobjects.Add(new WebMapObject(mobject));
                    }
                }

                r.Polygons = mpolygons;
                r.MapObjects = mobjects;
            }

            // The poll time is recorded after both branches, including when no flag is set.
            manager.LastCallback = (GALVETIX.Time.DateTimeEx)DateTime.Now;

            // Serialize
            var serializer = new JavaScriptSerializer();
            Response.ClearContent(); // ВАЖНО. Иначе добавится информация до и после.
            // JavaScriptSerializer writes AllObjects' public fields by name, so the client
            // receives the keys Devices, Polygons, TextMessages and MapObjects.
            Response.Output.Write(serializer.Serialize(r));
        }

        /// <summary>
        /// Copies only NotifyClass.TextMessage entries whose IsOut is false, so outgoing text
        /// messages and every other notification class are left out.
        /// </summary>
        private List<TextMessage> getTextMessages(IndividualServerManager manager)
        {
            var msgs = new List<TextMessage>();

            foreach (NotifyMessage msg in manager.Messages)
            {
                if (msg.NotifyClass == NotifyClass.TextMessage)
                {
                    if (msg.IsOut) continue;

                    msgs.Add(new TextMessage(msg.ID, msg.Sender, msg.Recipient, msg.Date, msg.Text));
                }
            }

            return msgs;
        }
    }

    /// <summary>
    /// Класс с полным набором количественных данных.
    /// Предназначен для передачи в веб-клиент.
    /// </summary>
    public class AllObjects
    {
        /// <summary>
        /// The fields start as empty lists, so a category that is not requested serializes as an
        /// empty array rather than null.
        /// </summary>
        public List<WebDevice> Devices = new List<WebDevice>();
        public List<WebMapPolygon> Polygons = new List<WebMapPolygon>();
        public List<TextMessage> TextMessages = new List<TextMessage>();
        public List<WebMapObject> MapObjects = new List<WebMapObject>();
    }
}
