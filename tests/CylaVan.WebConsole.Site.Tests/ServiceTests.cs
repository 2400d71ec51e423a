using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using Xunit;

/// <summary>Jobs 27-36: the SOAP services and the AVL feed, called as third parties call them.</summary>
[Collection("site")]
public class ServiceTests
{
    private const string Data = "http://radiodata.example/", Ms41 = "http://www.multispeak.org/Version_4.1_Release", Lt = "http://www.multispeak.org/V5.0/wsdl/LT_Server";
    private readonly HttpClient m_client;

    public ServiceTests(SiteFixture site) { m_client = site.Browser(); }

    /// <summary>A SOAP 1.1 call; the answer's envelope and its status.</summary>
    private (HttpStatusCode status, string body) soap(string url, string action, string body, string header = "")
    {
        var request = new HttpRequestMessage(HttpMethod.Post, url)
        {
            Content = new StringContent("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Header>" + header + "</s:Header><s:Body>" + body + "</s:Body></s:Envelope>",
                Encoding.UTF8, "text/xml")
        };
        request.Headers.Add("SOAPAction", "\"" + action + "\"");
        var answer = m_client.SendAsync(request).Result;
        return (answer.StatusCode, answer.Content.ReadAsStringAsync().Result);
    }

    private string data(string method, string args = "", string password = "admin")
    {
        var (status, body) = soap("RalrenexDataService.asmx", Data + method, $"<{method} xmlns=\"{Data}\">{args}</{method}>",
            $"<RalrenexHeader xmlns=\"{Data}\"><UserName>admin</UserName><Password>{password}</Password></RalrenexHeader>");
        return status == HttpStatusCode.OK ? body : "fault: " + body;
    }

    private const string Period = "<start>2024-05-06T07:00:00Z</start><end>2024-05-06T09:00:00Z</end>";

    [Fact]
    public void DataService_Radios_NeedItsHeader()
    {
        var all = XDocument.Parse(data("GetAllRadios"));
        Assert.Equal(3, all.Descendants(XName.Get("Radio", Data)).Count());
        var radio = data("GetRadioByRadioId", "<radioId>1001</radioId>");
        Assert.Contains("<Name xmlns=\"http://ralrenex.com/\">Patrol 1</Name>", radio);
        Assert.Contains("<Caption xmlns=\"http://radiodata.example/\">Emergency</Caption>", radio);
        Assert.Contains("Invalid user name or password", data("GetAllRadios", password: "wrong"));
        Assert.Contains("Header is missing", soap("RalrenexDataService.asmx", Data + "GetAllRadios", $"<GetAllRadios xmlns=\"{Data}\"/>").body);
    }

    [Fact]
    public void DataService_BeaconsAndUserActivity()
    {
        Assert.Contains("<Name xmlns=\"http://ralrenex.com/\">Depot gate</Name>", data("GetAllBeacons"));
        Assert.Contains("<MinorId xmlns=\"http://ralrenex.com/\">7</MinorId>", data("GetAllBeacons"));
        Assert.Contains("Policy user activity on duty", data("GetUserActivityParams"));
    }

    [Fact]
    public void DataService_CallHistory_AndARecording()
    {
        var calls = data("GetCalls", Period + "<callingId>1001</callingId><calledId>0</calledId><typeOfCall>Individual</typeOfCall>");
        Assert.Contains("<RecordID xmlns=\"http://ralrenex.com/\">call-101.wav</RecordID>", calls);
        Assert.Contains("<CallDuration xmlns=\"http://ralrenex.com/\">75</CallDuration>", calls);
        Assert.DoesNotContain("call-102.wav", calls);
        Assert.Contains("<CalledID xmlns=\"http://ralrenex.com/\">100</CalledID>", data("GetCalls", Period + "<callingId>0</callingId><calledId>100</calledId><typeOfCall>Group</typeOfCall>"));
        var audio = XDocument.Parse(data("GetAudioData", "<recordId>call-101.wav</recordId>")).Descendants(XName.Get("GetAudioDataResult", Data)).Single().Value;
        Assert.Equal("RIFF", Encoding.ASCII.GetString(Convert.FromBase64String(audio), 0, 4));
        Assert.Contains("No such record", data("GetAudioData", "<recordId>none.wav</recordId>"));
    }

    [Fact]
    public void DataService_Locations_OfARadio_AndByBeacon()
    {
        var track = XDocument.Parse(data("GetLocations", Period + "<radioId>1001</radioId>")).Descendants(XName.Get("GpsDataEx", Data)).ToList();
        Assert.Equal(4, track.Count);
        Assert.Equal("50.091", track[3].Element(XName.Get("Latitude", Data)).Value);
        Assert.Equal(4, XDocument.Parse(data("GetLocationsByBeaconID", Period + "<major>100</major><minor>7</minor>")).Descendants(XName.Get("GpsDataEx", Data)).Count());
        Assert.Contains("Radio user not found", data("GetLocationsByBeaconID", Period + "<major>1</major><minor>1</minor>"));
    }

    [Fact]
    public void DataService_SendText_ToAnOnlineAndAnOfflineRadio()
    {
        Assert.Contains("<Success xmlns=\"http://ralrenex.com/\">true</Success>", data("SendTextMessageByRadioId", "<radioId>1002</radioId><text>Return</text>"));
        Assert.Contains("The radio is offline", data("SendTextMessageById", "<id>3</id><text>Return</text>"));
    }

    [Fact]
    public void MultiSpeak41_LastPosition_AndMessages()
    {
        string header = $"<MultiSpeakMsgHeader xmlns=\"{Ms41}\" UserID=\"admin\" Pwd=\"admin\"/>";
        var last = soap("AVLPosition.asmx", "GetLastAVLPositionByAVLID", $"<GetLastAVLPositionByAVLID xmlns=\"{Ms41}\"><AVLID>1001</AVLID></GetLastAVLPositionByAVLID>", header).body;
        Assert.Contains("<latitude>50.091</latitude>", last);
        Assert.Contains("<cardinalHeading>E</cardinalHeading>", last);
        var messages = soap("AVLPosition.asmx", "GetAVLMessages", $"<GetAVLMessages xmlns=\"{Ms41}\"><numRequested>0</numRequested><startDate>2024-05-06T07:00:00Z</startDate>" +
            "<endDate>2024-05-06T09:00:00Z</endDate></GetAVLMessages>", header).body;
        Assert.Equal(5, XDocument.Parse(messages).Descendants(XName.Get("AVLState", Ms41)).Count());
        Assert.Matches("<speed units=\"[^\"]+\">", last);
        // One radio a page: the header tells what remains, and the next page starts after the last one sent.
        Func<string, XElement> page = lastReceived => XDocument.Parse(soap("AVLPosition.asmx", "GetAVLMessages", $"<GetAVLMessages xmlns=\"{Ms41}\"><numRequested>1</numRequested>" +
            $"<startDate>2024-05-06T07:00:00Z</startDate><endDate>2024-05-06T09:00:00Z</endDate><lastReceived>{lastReceived}</lastReceived></GetAVLMessages>", header).body).Root;
        Func<XElement, string, string> attribute = (answer, name) => answer.Descendants(XName.Get("MultiSpeakMsgHeader", Ms41)).Single().Attributes().Single(a => a.Name.LocalName == name).Value;
        var first = page("");
        Assert.Single(first.Descendants(XName.Get("AVLMessage", Ms41)));
        Assert.Equal("1", attribute(first, "ObjectsRemaining"));
        var second = page(attribute(first, "LastSent"));
        Assert.Equal("0", attribute(second, "ObjectsRemaining"));
        Assert.Equal(5, first.Descendants(XName.Get("AVLState", Ms41)).Concat(second.Descendants(XName.Get("AVLState", Ms41))).Count());
        Assert.Contains("<string>GetAVLMessages</string>", soap("AVLPosition.asmx", "GetMethods", $"<GetMethods xmlns=\"{Ms41}\"/>", header).body);
        Assert.Equal(HttpStatusCode.InternalServerError, soap("AVLPosition.asmx", "GetLastAVLPositionByAVLID", $"<GetLastAVLPositionByAVLID xmlns=\"{Ms41}\"><AVLID>1001</AVLID></GetLastAVLPositionByAVLID>").status);
    }

    [Fact]
    public void MultiSpeak50_LocationTracking()
    {
        string caller = $"<MultiSpeakRequestMsgHeader xmlns=\"{Lt}\"><Caller xmlns=\"http://www.multispeak.org/V5.0/ws/request\">" +
            "<AuditID xmlns=\"http://www.multispeak.org/V5.0/commonTypes\">admin</AuditID><AuditPassword xmlns=\"http://www.multispeak.org/V5.0/commonTypes\">admin</AuditPassword></Caller></MultiSpeakRequestMsgHeader>";
        Func<string, string, string> call = (method, args) => soap("LT_Server.asmx", Lt + "/" + method, $"<{method} xmlns=\"{Lt}\"><request>{caller}{args}</request></{method}>").body;
        Assert.Contains("LTDID=\"1002\"", call("GetLastLocationTrackingPositions", ""));
        var history = call("GetLocationTrackingPositionsByResourceIDs", "<ArrayOfObjectID><objectID xmlns=\"http://www.multispeak.org/V5.0/commonArrays\"><primaryIdentifier xmlns=\"http://www.multispeak.org/V5.0/commonTypes\">1001</primaryIdentifier>" +
            "</objectID></ArrayOfObjectID><startDate>2024-05-06T07:00:00Z</startDate><endDate>2024-05-06T09:00:00Z</endDate>");
        Assert.Equal(4, XDocument.Parse(history).Descendants(XName.Get("LTPosition", "http://www.multispeak.org/V5.0/commonArrays")).Count());
        Assert.Equal(3, XDocument.Parse(call("GetAllLocationTrackingDevices", "")).Descendants(XName.Get("LTDevice", "http://www.multispeak.org/V5.0/commonArrays")).Count());
    }

    [Fact]
    public void Avl41Wcf_LastPosition_SignedInByItsOwnUser()
    {
        var last = soap("AVLService.svc", Ms41 + "/GetLastAVLPositionByAVLID", $"<GetLastAVLPositionByAVLID xmlns=\"{Ms41}\"><AVLID>1002</AVLID></GetLastAVLPositionByAVLID>").body;
        Assert.Contains("<latitude>50.075</latitude>", last);
        Assert.Contains("<cardinalHeading>S</cardinalHeading>", last);
        Assert.Contains("<PingURLResult />", soap("AVLService.svc", Ms41 + "/PingURL", $"<PingURL xmlns=\"{Ms41}\"/>").body);
    }

    [Fact]
    public void AvlFeed_AllRadiosOrOne_AndAWrongPassword()
    {
        var all = XDocument.Parse(m_client.Get("GetGpsData.aspx?login=admin&pwd=admin"));
        Assert.Equal(new[] { "1001", "1002" }, all.Root.Elements("event").Select(e => e.Element("avlId").Value));
        Assert.Equal("1714983000", all.Root.Elements("event").First().Element("dtTm").Value);
        Assert.Single(XDocument.Parse(m_client.Get("GetGpsData.aspx?login=admin&pwd=admin&avlId=1002")).Root.Elements("event"));
        Assert.Equal("Invalid user name or password", m_client.Get("GetGpsData.aspx?login=admin&pwd=wrong"));
    }
}
