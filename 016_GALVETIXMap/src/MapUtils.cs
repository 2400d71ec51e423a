using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using BelneLin.Geocoding;
using GALVETIX.Map.Objects;

namespace GALVETIX.Map
{
    /// <summary>
    /// Online geocoding: asks the configured services in turn (custom XML server, Google,
    /// Nominatim) and takes the first answer.
    /// </summary>
    public static class MapUtils
    {
        /// <summary>Folder of the site's geocoding scripts.</summary>
        public static string GeocodingScriptsDirectory { get; set; } = string.Empty;

        /// <summary>Places whose name matches; empty when no service found one or none answered.</summary>
        public static List<Place> GetCoordinatesByPlaceNameOnline(List<GeocodingParam> geocodingParams, string name, IWebProxy proxy, string clientId, string signature)
        {
            foreach (var param in geocodingParams.Where(p => !string.IsNullOrEmpty(p.UrlGetCoordinates)))
            {
                try
                {
                    var url = param.UrlGetCoordinates.Replace("{address}", Uri.EscapeDataString(name ?? string.Empty));
                    var places = ParsePlaces(param.GeoParser, download(withClient(param, url, clientId, signature), proxy));
                    if (places.Count > 0)
                        return places;
                }
                catch (Exception)
                {
                    // the next service is asked
                }
            }
            return new List<Place>();
        }

        /// <summary>
        /// The address at a position, string.Empty when no service knows one; wasError tells that a
        /// service failed (no answer, or an error answer).
        /// </summary>
        public static Task<string> GetStreetNameOnline(List<GeocodingParam> geocodingParams, double lat, double lon, IWebProxy proxy, string lang, string clientId, string signature, out bool wasError)
        {
            wasError = false;
            foreach (var param in geocodingParams.Where(p => !string.IsNullOrEmpty(p.UrlGetStreetName)))
            {
                try
                {
                    var url = param.UrlGetStreetName.Replace("{lat}", lat.ToString("R", CultureInfo.InvariantCulture))
                                                    .Replace("{lon}", lon.ToString("R", CultureInfo.InvariantCulture));
                    if (!string.IsNullOrEmpty(lang))
                    {
                        if (url.Contains("{lang}"))
                            url = url.Replace("{lang}", lang);
                        else if (param.GeoParser == GeoParser.Google)
                            url += "&language=" + lang;
                        else if (param.GeoParser == GeoParser.Nominatim)
                            url += "&accept-language=" + lang;
                    }
                    var street = ParseStreetName(param.GeoParser, download(withClient(param, url, clientId, signature), proxy));
                    if (!string.IsNullOrEmpty(street))
                        return Task.FromResult(street);
                }
                catch (Exception)
                {
                    wasError = true;
                }
            }
            return Task.FromResult(string.Empty);
        }

        /// <summary>Google answers: GeocodeResponse/result (formatted_address, geometry/location); Nominatim and custom XML: elements with lat and lon attributes.</summary>
        public static List<Place> ParsePlaces(GeoParser parser, string xml)
        {
            var root = XDocument.Parse(xml).Root;
            if (parser == GeoParser.Google)
            {
                if (!testGoogleStatus(root))
                    return new List<Place>();
                return root.Elements("result").Select(r => new Place
                {
                    Name = (string)r.Element("formatted_address") ?? string.Empty,
                    Latitude = parseDouble((string)r.Element("geometry")?.Element("location")?.Element("lat")),
                    Longitude = parseDouble((string)r.Element("geometry")?.Element("location")?.Element("lng"))
                }).ToList();
            }
            return root.DescendantsAndSelf().Where(e => e.Attribute("lat") != null && e.Attribute("lon") != null).Select(e => new Place
            {
                Name = (string)e.Attribute("display_name") ?? (string)e.Attribute("name") ?? e.Value.Trim(),
                Latitude = parseDouble((string)e.Attribute("lat")),
                Longitude = parseDouble((string)e.Attribute("lon"))
            }).ToList();
        }

        /// <summary>Google: the first formatted_address; Nominatim and custom XML: the text of the first result element. An error answer throws.</summary>
        public static string ParseStreetName(GeoParser parser, string xml)
        {
            var root = XDocument.Parse(xml).Root;
            if (parser == GeoParser.Google)
                return testGoogleStatus(root) ? ((string)root.Elements("result").FirstOrDefault()?.Element("formatted_address") ?? string.Empty) : string.Empty;
            var error = root.DescendantsAndSelf("error").FirstOrDefault();
            if (error != null)
                throw new InvalidOperationException(error.Value);
            return root.DescendantsAndSelf("result").FirstOrDefault()?.Value.Trim() ?? string.Empty;
        }

        /// <summary>OK: results follow; ZERO_RESULTS: none; any other status is an error.</summary>
        private static bool testGoogleStatus(XElement root)
        {
            var status = (string)root.Element("status");
            if (status == "OK")
                return true;
            if (status == "ZERO_RESULTS")
                return false;
            throw new InvalidOperationException(status);
        }

        private static string withClient(GeocodingParam param, string url, string clientId, string signature)
        {
            if (param.GeoParser != GeoParser.Google || string.IsNullOrEmpty(clientId))
                return url;
            return url + "&client=" + Uri.EscapeDataString(clientId) + "&signature=" + Uri.EscapeDataString(signature ?? string.Empty);
        }

        private static string download(string url, IWebProxy proxy)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            if (proxy != null)
                request.Proxy = proxy;
            request.UserAgent = "GALVETIX.Map";
            request.Timeout = 15000;
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private static double parseDouble(string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
