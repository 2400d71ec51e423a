using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

/// <summary>Jobs 2-11: the console page, its data handlers and its forms, as a browser uses them.</summary>
[Collection("site")]
public class ConsoleJobsTests
{
    private readonly SiteFixture m_site;
    private readonly HttpClient m_admin;

    public ConsoleJobsTests(SiteFixture site) { m_site = site; m_admin = Site.Admin(site); }

    private string callback(string page, string control, string parameter) =>
        m_admin.PostBack("Default21.aspx", page, new Dictionary<string, string> { ["__CALLBACKID"] = control, ["__CALLBACKPARAM"] = parameter }).Content.ReadAsStringAsync().Result;

    [Fact]
    public void ConsolePage_TheUser_NoUnlicensedTabs_AndItsPopupCallbacks()
    {
        var page = m_admin.Get("Default21.aspx");
        Assert.Contains("Administrator", page);
        Assert.Contains("function getThunderForestApiKey()", page);
        Assert.DoesNotContain("m_tabBtnReports", page);
        Assert.DoesNotContain("m_tabBtnJobTickets", page);
        Assert.Contains(">1001<", callback(page, "m_popupProperties", "1"));
        Assert.Contains("data-key=\"2_2\"", callback(page, "m_popupSendMessage", ""));
        Assert.Contains("Policy user activity on duty", callback(page, "m_popupUserActivity", "1"));
    }

    [Fact]
    public void SignOut_FromThePageOrTheDataHandler_EndsTheSession()
    {
        var browser = m_site.Browser("admin", "admin");
        var answer = browser.PostBack("Default21.aspx", browser.Get("Default21.aspx"), new Dictionary<string, string> { ["__EVENTTARGET"] = "m_linkLogout" });
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.Equal(HttpStatusCode.Found, browser.GetAsync("DataUpdate.ashx?action=ping").Result.StatusCode);
        var other = m_site.Browser("admin", "admin");
        other.Get("DataUpdate.ashx?action=disconnect");
        Assert.Equal((HttpStatusCode)900, other.GetAsync("DataUpdate.ashx?action=getradios").Result.StatusCode);
    }

    [Fact]
    public void GetAll_AndEachList()
    {
        var all = Site.Json(m_admin.Get("DataUpdate.ashx?action=getall"));
        Assert.Equal(3, all["Radios"].Length);
        Assert.Equal("Old town", all["Polygons"][0]["name"]);
        Assert.Equal("Fire station", all["MapObjects"][0]["name"]);
        Assert.Equal(12, all.Count);
        foreach (var list in "radios polygons mapobjects radiogroups logicalgroups radiousers jobtickets registeredclients activepolicytimers policies textmessages".Split(' '))
            Assert.IsType<object[]>(m_admin.List("get" + list));
        Assert.Equal(2, m_admin.List("getradiogroups").Length);
        Assert.Equal(HttpStatusCode.InternalServerError, m_admin.GetAsync("DataUpdate.ashx?action=nothing").Result.StatusCode);
    }

    [Fact]
    public void LongPoll_BringsAChangeMadeByAnotherConsole()
    {
        var watcher = m_site.Browser("dispatcher", "north-7");
        var poll = Task.Run(() => watcher.Get("DataUpdate.ashx?action=getupdates"));
        Thread.Sleep(1000);
        m_admin.Call("SendTextMessage", new { recipients = new[] { "1_2" }, text = "Maintenance, call in", taskId = 1, allowPassive = false });
        Assert.Equal("Maintenance, call in", Site.Json(poll.Result)["TextMessages"][0]["changedObject"]["Text"]);
    }

    [Fact]
    public void Ping_ReconnectsAfterTheServerWasAway()
    {
        Assert.Equal("Connection restored", m_admin.Get("Ping.ashx"));
        string pidFile = Path.Combine(SiteFixture.Out, "server.pid");
        bash($"kill -- -$(cat '{pidFile}')");
        Thread.Sleep(2000);
        Assert.Equal((HttpStatusCode)901, m_admin.GetAsync("Ping.ashx").Result.StatusCode);
        bash($"setsid bash -c 'sleep infinity | exec mono stubs/Server/bin/Debug/CylaVan.StandInServer.exe --port {m_serverPort}' > '{SiteFixture.Out}/server.log' 2>&1 & echo $! > '{pidFile}'");
        Thread.Sleep(2000);
        Assert.Equal("Connection restored", m_admin.Get("Ping.ashx"));
        Assert.Equal(3, m_admin.List("getradios").Length);
    }

    private static readonly string m_serverPort = System.Environment.GetEnvironmentVariable("SERVER_PORT") ?? "14021";

    private static void bash(string command)
    {
        using (var process = Process.Start(new ProcessStartInfo("bash", "-c \"" + command + "\"") { WorkingDirectory = SiteFixture.Root, UseShellExecute = false }))
            process.WaitForExit();
    }

    [Fact]
    public void LegacyData_RadiosAndRegions_OnlyWithASession()
    {
        var data = Site.Json(m_admin.Get("Data.aspx?type=3"));
        Assert.Equal(3, data["Devices"].Length);
        Assert.Single(data["Polygons"]);
        Assert.Single(data["MapObjects"]);
        Assert.Empty(Site.Json(m_admin.Get("Data.aspx?type=0"))["Devices"]);
        m_site.Browser().Get("Data.aspx?type=3", HttpStatusCode.Found);
    }

    [Fact]
    public void Icons_OfARadioAndAMapObject()
    {
        foreach (var url in new[] { "type=radio&size=16&key=" + WebUtility.UrlEncode(m_admin.Radio(1)["imageKey"]), "type=obj&size=48&key=" + m_admin.List("getmapobjects")[0]["imageKey"] })
        {
            var answer = m_admin.GetAsync("Images1.ashx?" + url).Result;
            Assert.Equal("image/png", answer.Content.Headers.ContentType.MediaType);
            Assert.Equal((byte)0x89, answer.Content.ReadAsByteArrayAsync().Result[0]);
        }
    }

    [Fact]
    public void PolicyTimerTemplate()
    {
        Assert.Contains("{{idpolicy}}", m_admin.Get("Templates/Handler1.ashx"));
    }

    [Fact]
    public void AudioDownload_AFileOfTheAudioFolderOnly()
    {
        File.WriteAllBytes(Path.Combine(SiteFixture.Out, "site", "Audio", "call7.wav"), new byte[] { 82, 73, 70, 70, 1, 2 });
        var answer = m_admin.GetAsync("DownloadPage.aspx?type=Audio&filename=call7.wav").Result;
        Assert.Equal("call7.wav", answer.Content.Headers.ContentDisposition.FileName);
        Assert.Equal(new byte[] { 82, 73, 70, 70, 1, 2 }, answer.Content.ReadAsByteArrayAsync().Result);
        Assert.Empty(m_admin.Get("DownloadPage.aspx?type=Audio&filename=../web.config"));
    }

    [Fact]
    public void JobTicketForm_CreatesATicket_LocksOneInProgress_AndRefusesAnEmptyText()
    {
        dynamic ticket(string text) => ((object[])m_admin.List("getjobtickets")).Cast<dynamic>().Single(t => t["description"] == text);
        var fields = new Dictionary<string, string> { ["m_tbText"] = "Open the east gate", ["m_chkEnableDeadline"] = "on", ["m_endDateUtc"] = "endUtc=2036-02-01T10:00:00Z",
            ["m_cbPriority"] = "3", ["cb_1"] = "River", ["m_tbComment"] = "", ["m_btnOk"] = "OK" };
        var form = m_admin.Get("Forms/AddEditJobTicket.aspx");
        // Ticking Deadline enables the end-time box through its client object.
        Assert.Matches("id=\"m_chkEnableDeadline\"[^>]*onclick=\"dtEnd.SetEnabled\\(this.checked\\)\"[\\s\\S]*dxControl\\('dtEnd','m_dtEnd'", form);
        Assert.StartsWith("<html><script>window.close();", m_admin.PostBack("Forms/AddEditJobTicket.aspx", form, fields).Content.ReadAsStringAsync().Result);
        Thread.Sleep(500);
        var created = ticket("Open the east gate");
        Assert.Equal(3, created["priority"]);
        Assert.Equal("2036-02-01T10:00:00Z", created["endTimePlanned"]);
        var reopened = m_admin.Get("Forms/AddEditJobTicket.aspx?id=" + (int)created["id"]);
        Assert.Contains("<option value=\"River\" selected=\"selected\">", reopened);
        // The server numbered the new ticket.
        Assert.Matches("value=\"#A\\d{5}\" readonly=\"ReadOnly\" name=\"m_tbTicketId\"", reopened);
        // The text area holds exactly the text (a browser drops the line break after the tag).
        Assert.Contains("id=\"m_tbText\">\r\nOpen the east gate</textarea>", reopened);
        fields["m_tbText"] = "Inspect both gauges";
        m_admin.PostBack("Forms/AddEditJobTicket.aspx?id=4", m_admin.Get("Forms/AddEditJobTicket.aspx?id=4"), fields);
        Thread.Sleep(500);
        Assert.Equal("2035-01-01T12:00:00Z", ticket("Inspect both gauges")["endTimePlanned"]);
        fields["m_tbText"] = "";
        Assert.Contains("Text must not be empty", m_admin.PostBack("Forms/AddEditJobTicket.aspx", m_admin.Get("Forms/AddEditJobTicket.aspx"), fields).Content.ReadAsStringAsync().Result);
    }
}
