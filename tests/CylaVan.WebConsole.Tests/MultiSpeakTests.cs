using System.IO;
using System.Linq;
using System.Web.Services;
using System.Xml.Serialization;
using Xunit;

namespace CylaVan.WebConsole.Tests
{
    // Inside the namespace, so that the 5.0 types win over the 4.1 ones of CylaVan.WebConsole.
    using CylaVan.WebConsole.CustomData.MultiSpeak5;
    using CylaVan.WebConsole.MS5;

    /// <summary>The MultiSpeak 5.0 location-tracking service and the 5.0 objects it answers with.</summary>
    public class MultiSpeakTests
    {
        [Fact]
        public void GetMethodsNamesExactlyTheServedWebMethodsWithASuccessHeader()
        {
            var response = new MultiSpeakService().GetMethods(new GetMethodsRequest());

            var served = typeof(MultiSpeakService).GetMethods().Where(m => m.IsDefined(typeof(WebMethodAttribute), false)).Select(m => m.Name);
            Assert.Equal(served.OrderBy(n => n), response.ArrayOfString.OrderBy(n => n));
            Assert.Equal(replyCodeCategoryKind.Item0, response.MultiSpeakResponseMsgHeader.Result.resultIdentifier.replyCodeCategory.Value);
        }

        [Fact]
        public void PositionsAnswerSerializesAsMultiSpeak5()
        {
            var position = new locationTrackingPosition
            {
                LTDeviceRef = new locationTrackingDeviceRef { LTDID = "1001" },
                speed = new speed { units = speedUnits.kmPerHour, unitsSpecified = true, Value = 36 },
                GPSLocation = new GPSLocation { latitude = 52.5, longitude = 13.4, altitude = new altitude { heightUnits = lengthUnits.Meters, heightUnitsSpecified = true, Value = 34 } }
            };
            var xml = new StringWriter();

            new XmlSerializer(typeof(GetLastLocationTrackingPositionsResponse)).Serialize(xml, new GetLastLocationTrackingPositionsResponse { ArrayOfLTPosition = new[] { position } });

            Assert.Contains("<LTDeviceRef LTDID=\"1001\"", xml.ToString());
            Assert.Matches("<speed units=\"kmPerHour\"[^>]*>36</speed>", xml.ToString());
            Assert.Matches("<altitude heightUnits=\"Meters\"[^>]*>34</altitude>", xml.ToString());
        }
    }
}
