using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BelneLin.Geocoding;
using GALVETIX.Map;
using Xunit;

namespace CylaVan.WebConsole.Tests
{
    /// <summary>Job 24: the online geocoding services asked in turn, on 127.0.0.1.</summary>
    public class GeocodingTests : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_url;
        private readonly List<string> m_requests = new List<string>();

        public GeocodingTests()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            m_url = "http://127.0.0.1:" + port + "/";
            m_listener.Prefixes.Add(m_url);
            m_listener.Start();
            new Thread(serve) { IsBackground = true }.Start();
        }

        private void serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = m_listener.GetContext(); } catch { return; }
                string path = context.Request.Url.AbsolutePath, body;
                lock (m_requests) m_requests.Add(context.Request.Url.PathAndQuery);
                if (path == "/custom/fail") { context.Response.StatusCode = 500; body = "down"; }
                else if (path == "/google/zero") body = "<GeocodeResponse><status>ZERO_RESULTS</status></GeocodeResponse>";
                else if (path == "/google/reverse") body = "<GeocodeResponse><status>OK</status><result><formatted_address>Main St 1, Springfield</formatted_address></result></GeocodeResponse>";
                else if (path == "/osm/search") body = "<searchresults><place lat=\"52.5200\" lon=\"13.4050\" display_name=\"Berlin, Germany\"/><place lat=\"44.5\" lon=\"-72.2\" display_name=\"Berlin, Vermont\"/></searchresults>";
                else body = "<reversegeocode><error>Unable to geocode</error></reversegeocode>";
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => m_listener.Close();

        private GeocodingParam param(GeoParser parser, string coordinates, string street)
            => new GeocodingParam { GeoParser = parser, UrlGetCoordinates = m_url + coordinates, UrlGetStreetName = m_url + street };

        [Fact]
        public void A_place_name_is_looked_up_in_the_next_service_when_one_knows_none()
        {
            var services = new List<GeocodingParam> { param(GeoParser.Google, "google/zero?address={address}", ""), param(GeoParser.Nominatim, "osm/search?q={address}", "") };

            var places = MapUtils.GetCoordinatesByPlaceNameOnline(services, "Berlin Mitte", null, "", "");

            Assert.Equal(2, places.Count);
            Assert.Equal("Berlin, Germany", places[0].Name);
            Assert.Equal(52.52, places[0].Latitude, 6);
            Assert.Equal(-72.2, places[1].Longitude, 6);
            Assert.Contains("/google/zero?address=Berlin%20Mitte", m_requests);
        }

        [Fact]
        public void A_street_name_comes_from_the_first_service_that_answers_and_failures_are_told()
        {
            var services = new List<GeocodingParam> { param(GeoParser.Xml, "", "custom/fail?lat={lat}&lon={lon}"), param(GeoParser.Nominatim, "", "osm/reverse?lat={lat}&lon={lon}"),
                                                      param(GeoParser.Google, "", "google/reverse?latlng={lat},{lon}") };

            bool wasError;
            var street = MapUtils.GetStreetNameOnline(services, 52.5, -1.25, null, "de", "client1", "sig", out wasError).Result;

            Assert.Equal("Main St 1, Springfield", street);
            Assert.True(wasError);
            Assert.Contains("/custom/fail?lat=52.5&lon=-1.25", m_requests);
            Assert.Contains("/google/reverse?latlng=52.5,-1.25&language=de&client=client1&signature=sig", m_requests);
            Assert.Equal(string.Empty, MapUtils.GetStreetNameOnline(services.GetRange(0, 2), 1, 2, null, "", "", "", out wasError).Result);
        }
    }
}
