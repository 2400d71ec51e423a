using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Jobs 12-18: the reports. Without a licence the menu offers no GPS report; their pages are run
/// behind that check by their addresses, as the menu would open them, with the report page's
/// automatic postback.
/// </summary>
[Collection("site")]
public class ReportTests
{
    private const string Period = "startDate=2024-05-06T07:00:00Z&endDate=2024-05-06T09:00:00Z&zone=UTC";
    private readonly HttpClient m_admin;

    public ReportTests(SiteFixture site) { m_admin = site.Browser("admin", "admin"); }

    /// <summary>The result page after its first postback, as text: one line a printed row.</summary>
    private string report(string url, out string page)
    {
        page = m_admin.PostBack(url, m_admin.Get(url), new Dictionary<string, string> { ["__EVENTTARGET"] = "m_updatePanel" }).Content.ReadAsStringAsync().Result;
        return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(page, "</tr>", "\n"), "<[^>]*>", " ")), "[ \t\r]+", " ");
    }

    private string report(string url) => report(url, out _);

    [Fact]
    public void ReportsMenu_WithoutLicence_OffersOnlyTheCommonReports()
    {
        var menu = m_admin.Get("Reports/Reports.aspx");
        Assert.Contains("data-key=\"NotifyMessages/NotifyMessagesQueries.aspx\"", menu);
        Assert.DoesNotContain("_GpsReports", menu);
        Assert.DoesNotContain("_ExportReports", menu);
        Assert.Contains("function getDateParams()", m_admin.Get("Reports/GPSByFilter/GPSByFilter.aspx"));
    }

    [Fact]
    public void LocationForPeriod_OneRowAPosition_AndItsCsvExport()
    {
        string url = "Reports/GPSByFilter/GPSByFilterResult.aspx?" + Period + "&radio=1&minInterval=0&unit=1&showStreetNames=false";
        var text = report(url, out var page);
        Assert.Contains("Radio: Patrol 1", text);
        Assert.Equal(4, Regex.Matches(text, "on map").Count);
        var csv = m_admin.PostBack(url, page, new Dictionary<string, string> { ["m_template$m_reportToolbar"] = "CSV" });
        Assert.Equal("text/csv", csv.Content.Headers.ContentType.MediaType);
        Assert.Contains("50°05'27.6", csv.Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void DriveActivityDetailed_DrivesAndTotals()
    {
        var text = report("Reports/GPSTraceDetail/GPSTraceDetailResult.aspx?" + Period + "&radio=1&minStopTime=0&unit=1&stopBorders=0&showStreetNames=false&statuses=0");
        Assert.Equal(3, Regex.Matches(text, "Drive \\S+ \\d+:\\d\\d:\\d\\d").Count);
        Assert.Contains("Total drive: 00:12:00 1.498", text);
    }

    [Fact]
    public void StayingInARegion()
    {
        var text = report("Reports/GPSRegions/GPSRegionResult.aspx?" + Period + "&radio=0&region=1&minTime=0");
        Assert.Contains("1 Patrol 1 Depot yard", text);
        Assert.DoesNotContain("Old town", report("Reports/GPSRegions/GPSRegionResult.aspx?" + Period + "&radio=0&region=2&minTime=0"));
    }

    [Fact]
    public void IdleTimeDetailed_IdleAndMovingTimes()
    {
        var text = report("Reports/DeviceIdleTimeDetail/DeviceIdleTimeDetailResult.aspx?" + Period + "&radio=1&idleSpeed=15");
        Assert.Contains("Idle speed = 15", text);
        Assert.Contains("Total: 00:02:00 00:10:00", text);
    }

    [Fact]
    public void MessagesForPeriod_ARecordingDownloaded_AndThePdf()
    {
        string url = "Reports/NotifyMessages/NotifyMessagesResult.aspx?" + Period + "&type=32&text=";
        var text = report(url, out var page);
        Assert.Contains("Private call (1:15)", text);
        Assert.DoesNotContain("Starting the round", text);
        Assert.Contains("alt=\"call-102.wav\"", page);
        var callback = m_admin.PostBack(url, page, new Dictionary<string, string> { ["__CALLBACKID"] = "m_callbackAudio", ["__CALLBACKPARAM"] = "call-102.wav" });
        Assert.EndsWith("redirect:/DownloadPage.aspx?type=Audio&filename=call-102.wav", callback.Content.ReadAsStringAsync().Result);
        Assert.Equal("RIFF", m_admin.Get("DownloadPage.aspx?type=Audio&filename=call-102.wav").Substring(0, 4));
        var pdf = m_admin.PostBack(url, page, new Dictionary<string, string> { ["m_btnExportPDF"] = "Export to PDF" });
        Assert.StartsWith("%PDF", pdf.Content.ReadAsStringAsync().Result);
        Assert.Contains("Starting the round", report("Reports/NotifyMessages/NotifyMessagesResult.aspx?" + Period + "&type=0&text=round"));
    }

    [Fact]
    public void MessagesForPeriod_InTheChosenZone()
    {
        Assert.Matches("\\b0?9:55:00", report("Reports/NotifyMessages/NotifyMessagesResult.aspx?" + Period.Replace("zone=UTC", "zone=Europe/Prague") + "&type=0&text="));
    }

    [Fact]
    public void GpsExports_FlatTables()
    {
        Assert.Contains("50.091000 14.442000", report("Reports/GPS-Export/GPSByFilter/GPSByFilterExportResult.aspx?" + Period + "&radio=1&minInterval=0&unit=1&showStreetNames=false"));
        Assert.Equal(3, Regex.Matches(report("Reports/GPS-Export/GPSTraceDetail/GPSTraceDetailExportResult.aspx?" + Period + "&radio=1&minStopTime=0&unit=1&stopBorders=0&showAllStates=false"), "Drive .* Patrol 1 ").Count);
        Assert.Contains("Patrol 1 Depot yard", report("Reports/GPS-Export/GPSRegions/GPSRegionExportResult.aspx?" + Period + "&radio=0&region=0&minTime=0"));
    }
}
