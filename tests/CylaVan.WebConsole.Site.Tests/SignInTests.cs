using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Xunit;

[Collection("site")]
public class SignInTests
{
    private readonly SiteFixture m_site;

    public SignInTests(SiteFixture site) { m_site = site; }

    [Fact]
    public void SignInOpensASessionThatPingReaches()
    {
        var browser = m_site.Browser("admin", "admin");
        var ping = browser.GetAsync("Ping.ashx").Result;
        Assert.Equal(HttpStatusCode.OK, ping.StatusCode);
    }

    [Fact]
    public void AWrongPasswordGetsNoSession()
    {
        var browser = m_site.Browser();
        var answer = browser.PostAsync("Auth.ashx", new FormUrlEncodedContent(new Dictionary<string, string> { ["login"] = "admin", ["password"] = "wrong" })).Result;
        Assert.NotEqual(HttpStatusCode.OK, answer.StatusCode);
        Assert.Equal(HttpStatusCode.Found, browser.GetAsync("Default21.aspx").Result.StatusCode);
    }
}
