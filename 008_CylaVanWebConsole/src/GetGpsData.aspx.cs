using CylaVan.Objects.Devices;
using System;
using System.Collections.Generic;
using System.Configuration;
using GALVETIX.Time;
using CylaVan.ClientAPI;
using CylaVan.Objects.Users;
using System.Xml.Linq;
using BelneLin.Network;

namespace CylaVan.WebConsole
{
    public partial class GetGpsData : System.Web.UI.Page
    {
        /// <summary>
        /// Each request opens its own connection with the supplied credentials and closes it after
        /// loading the devices.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            var avlId = Request["avlId"];
            string login = Request["login"];
            string password = Request["pwd"];

            var client = new Client();

            // Without both login and password nothing is written beyond the page itself.
            if (!string.IsNullOrEmpty(login) && !string.IsNullOrEmpty(password))
            {
                XElement res = new XElement("avlInsert");
                try
                {
                    client.ConnectInternal(new NetworkConnectionParam(ConfigurationManager.AppSettings["ip"], Convert.ToInt32(ConfigurationManager.AppSettings["port"])),
                    new UserInfo(AuthMethods.Hash, login, password), ClientInitFlags.Monitoring |ClientInitFlags.Devices, ClientConnectionType.WebConsole);
                }
                catch (Exception ex)
                {
                    // On a failed connect the exception message is returned as HTML, and
                    // Response.End stops the request.
                    Response.ContentType = "text/html";
                    Response.ClearContent();
                    Response.Write(ex.Message);
                    Response.End();
                }
                

                if (client.IsConnected)
                {
                    List<Device> devices = new List<Device>();

                    try
                    {
                        devices = client.LoadRegisteredDevicesFromServer();
                    }
                    finally
                    {
                        client.Disconnect();
                    }

                    // A missing avlId or "0" returns every device that has a position; otherwise
                    // only the device whose radio ID matches.
                    if (avlId == null || avlId == "0")
                    {
                        foreach (var device in devices)
                        {
                            if (!device.GPSInfo.IsEmpty)
                            {
                                var el = getEvent(device);
                                res.Add(el);
                            }
                        }
                    }
                    else
                    {
                        int id = 0;
                        // A non-numeric avlId gives an empty avlInsert element rather than an
                        // error.
                        if (int.TryParse(avlId, out id))
                        {
                            var device = devices.Find(d => d.RadioID == id);
                            if (device != null && !device.GPSInfo.IsEmpty)
                            {
                                var el = getEvent(device);
                                res.Add(el);
                            }
                        }
                    }

                    Response.ContentType = "text/xml";
                    Response.ClearContent();
                    Response.Write(res.ToString());
                    Response.End();
                }

            }


        }


        private XElement getEvent(Device device)
        {
            var el = new XElement("event");
            el.Add(new XElement("avlId", device.RadioID));
            el.Add(new XElement("lat", device.GPSInfo.Latitude));
            el.Add(new XElement("lng", device.GPSInfo.Longitude));
            el.Add(new XElement("dtTm", getUnixTime(device.GPSInfo.InfoDate)));
            el.Add(new XElement("source", "Unknown"));
            el.Add(new XElement("comment", "No"));
            return el;
        }

        /// <summary>
        /// Seconds since 1970-01-01 UTC, truncated; e.g. one and a half days after the epoch gives
        /// 129600.
        /// </summary>
        private long getUnixTime(DateTimeEx dt)
        {
            DateTimeEx year1970 = new DateTimeEx(1970, 1, 1, DateTimeExKind.Utc);

            return (long)((dt - year1970).TotalSeconds);
        }
    }
}
