using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Xunit;

/// <summary>What a browser does on the site: pages, posted forms, JSON calls of the web service.</summary>
internal static class Site
{
    private static HttpClient s_admin;

    /// <summary>One signed-in administrator's browser for the tests of a run (a sign-in takes seconds).</summary>
    public static HttpClient Admin(SiteFixture site) => s_admin ?? (s_admin = site.Browser("admin", "admin"));

    public static string Get(this HttpClient browser, string url, HttpStatusCode status = HttpStatusCode.OK)
    {
        var answer = browser.GetAsync(url).Result;
        Assert.Equal(status, answer.StatusCode);
        return answer.Content.ReadAsStringAsync().Result;
    }

    public static dynamic Json(string text) => new JavaScriptSerializer().DeserializeObject(text);

    public static dynamic List(this HttpClient browser, string action) => Json(browser.Get("DataUpdate.ashx?action=" + action));

    /// <summary>A call of the console's script service: the answer's "d", or the error's "Message".</summary>
    public static dynamic Call(this HttpClient browser, string method, object args)
    {
        var body = new StringContent(new JavaScriptSerializer().Serialize(args), Encoding.UTF8, "application/json");
        var answer = Json(browser.PostAsync("WebService.asmx/" + method, body).Result.Content.ReadAsStringAsync().Result);
        return answer.ContainsKey("d") ? answer["d"] : answer["Message"];
    }

    /// <summary>Posts a page's form back as its browser would, with the page's hidden fields.</summary>
    public static HttpResponseMessage PostBack(this HttpClient browser, string url, string page, IDictionary<string, string> fields)
    {
        var form = Regex.Matches(page, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>()
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        foreach (var f in fields) form[f.Key] = f.Value;
        return browser.PostAsync(url, new FormUrlEncodedContent(form)).Result;
    }

    public static dynamic Radio(this HttpClient browser, int id) => ((IEnumerable)browser.List("getradios")).Cast<dynamic>().Single(r => r["id"] == id);
}

/// <summary>Jobs 19-26: the web service the console's script calls (session by the clientGuid cookie).</summary>
[Collection("site")]
public class WebServiceTests
{
    private readonly SiteFixture m_site;
    private readonly HttpClient m_admin;

    public WebServiceTests(SiteFixture site) { m_site = site; m_admin = Site.Admin(site); }

    [Fact]
    public void Routes_TheRadiosPositionsOfThePeriod()
    {
        Assert.Equal(4, m_admin.Call("GetRoute24", new { deviceId = 1, currentTimeIso = "2024-05-06T12:00:00Z" })[0].Length);
        var routes = m_admin.Call("GetRoute", new { deviceIds = new[] { 1, 2 }, beginIso = "2024-05-06T08:01:00Z", endIso = "2024-05-06T09:00:00Z", optimizeRoute = false });
        Assert.Equal(new[] { 2, 1 }, ((object[])routes).Select(r => ((object[])r).Length));
        Assert.Equal("41.0 km/h", routes[0][0]["Speed"]);
    }

    [Fact]
    public void SendTextMessage_ARadioAnswers_AnOfflineOneFails_AGroupGetsItToo()
    {
        var sent = m_admin.Call("SendTextMessage", new { recipients = new[] { "2_1" }, text = "Back to base", taskId = 7, allowPassive = false });
        Assert.True(sent["Success"]);
        Assert.Equal(7, sent["TaskID"]);
        var offline = m_admin.Call("SendTextMessage", new { recipients = new[] { "2_3" }, text = "Hello", taskId = 8, allowPassive = false });
        Assert.False(offline["Success"]);
        Assert.Equal("The radio is offline", offline["Message"]);
        Assert.Null(m_admin.Call("SendTextMessage", new { recipients = new[] { "1_1", "2_2" }, text = "Patrol, report", taskId = 9, allowPassive = false }));
        Assert.Contains((object[])m_admin.List("gettextmessages"), (dynamic m) => m["Text"] == "Patrol, report");
    }

    [Fact]
    public void WorkflowCommand_ClearsTheRadiosAlarm()
    {
        Assert.Contains((object[])m_admin.Call("GetWorkflowCommands", new { deviceId = 1 }), (dynamic c) => c["Name"] == "Clear emergency");
        m_admin.Call("ExecuteWorkflowCommands", new { deviceId = 1, commandId = 1, note = "handled" });
        System.Threading.Thread.Sleep(500);
        Assert.False(m_admin.Radio(1)["isAlarm"]);
    }

    [Fact]
    public void LockRadio_OnlyWithTheRight_DisablesAndEnables()
    {
        var dispatcher = m_site.Browser("dispatcher", "north-7");
        Assert.Equal("Remote disable is not allowed!", dispatcher.Call("LockRadio", new { deviceId = 2, reason = "lost", lockRadio = true, taskId = 1 }));
        Assert.True(m_admin.Call("LockRadio", new { deviceId = 2, reason = "lost", lockRadio = true, taskId = 1 })["Success"]);
        Assert.True(m_admin.Radio(2)["isLocked"]);
        Assert.Equal("Radio already disabled", m_admin.Call("LockRadio", new { deviceId = 2, reason = "lost", lockRadio = true, taskId = 1 }));
        Assert.True(m_admin.Call("LockRadio", new { deviceId = 2, reason = "found", lockRadio = false, taskId = 2 })["Success"]);
        Assert.False(m_admin.Radio(2)["isLocked"]);
    }

    [Fact]
    public void RequestLocation_NeedsTheGpsLicence_AndAnActiveRadio()
    {
        Assert.Contains("licence does not allow", (string)m_admin.Call("RequestLocation", new { deviceId = 1, taskId = 5 }));
        Assert.Equal("Radio is turned off", m_admin.Call("RequestLocation", new { deviceId = 3, taskId = 5 })["Message"]);
    }

    [Fact]
    public void Geocoding_NamesAndAddressesFromTheServer()
    {
        Assert.Equal("North Depot, Depot Street 4", m_admin.Call("GetCoordByName", new { name = "depot" })[0]["Name"]);
        var address = m_admin.Call("GetNameByCoord", new { lat = 50.083, lon = 14.435, asyncId = 4 });
        Assert.Equal(4, address["ID"]);
        Assert.Equal("Central Station", address["Value"]);
    }

    [Fact]
    public void JobTickets_AssignCancel_AndOnlyClosedOnesAreDeleted()
    {
        dynamic ticket(int id) => ((object[])m_admin.List("getjobtickets")).Cast<dynamic>().SingleOrDefault(t => t["id"] == id);
        m_admin.Call("AssignJobTicket", new { recipients = new[] { "2_1" }, jobTicketIds = new[] { 1 } });
        m_admin.Call("CancelJobTicket", new { jobTicketIds = new[] { 2 } });
        m_admin.Call("DeleteJobTicket", new { jobTicketIds = new[] { 3, 1 } });
        System.Threading.Thread.Sleep(500);
        Assert.Equal(1, ticket(1)["assignedRadios"][0]);
        Assert.Equal(5, ticket(2)["status"]);
        Assert.Null(ticket(3));
        Assert.Equal("No recipients are selected", m_admin.Call("AssignJobTicket", new { recipients = new[] { "5_0" }, jobTicketIds = new[] { 1 } }));
    }

    [Fact]
    public void StopTimer_EndsTheRadiosPolicyTimer()
    {
        var timer = ((object[])m_admin.List("getactivepolicytimers")).Cast<dynamic>().Single(t => t["deviceId"] == 1);
        m_admin.Call("StopTimer", new { timerId = timer["timerId"], deviceId = 1 });
        System.Threading.Thread.Sleep(500);
        Assert.Empty((object[])m_admin.List("getactivepolicytimers"));
    }
}
