using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using Xunit;

/// <summary>
/// Starts the web console with console.sh (no build: the test run has built it) on its own ports,
/// and stops it after the tests of the collection. WEB_PORT, FCGI_PORT, SERVER_PORT and OUT, when
/// set, are handed on (another run beside this one).
/// </summary>
public sealed class SiteFixture : IDisposable
{
    public static readonly int WebPort = int.Parse(Environment.GetEnvironmentVariable("WEB_PORT") ?? "18088");
    public static readonly string Root = findRoot();
    /// <summary>console.sh's folder of the site, logs and pids.</summary>
    public static readonly string Out = Environment.GetEnvironmentVariable("OUT") ?? Path.Combine(Root, "out");
    public readonly Uri Url = new Uri("http://127.0.0.1:" + WebPort + "/");

    public SiteFixture()
    {
        if (run("start") != 0)
            throw new InvalidOperationException("console.sh start failed: " + File.ReadAllText(Path.Combine(Out, "fcgi.log")));
    }

    public void Dispose() => run("stop");

    /// <summary>A browser session of its own: cookies kept, optionally signed in.</summary>
    public HttpClient Browser(string login = null, string password = null)
    {
        var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = Url, Timeout = TimeSpan.FromSeconds(120) };
        if (login != null)
        {
            var answer = client.PostAsync("Auth.ashx", new FormUrlEncodedContent(new Dictionary<string, string> { ["login"] = login, ["password"] = password })).Result;
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        }
        return client;
    }

    private static int run(string verb)
    {
        var info = new ProcessStartInfo("bash", "console.sh " + verb) { WorkingDirectory = Root, UseShellExecute = false };
        info.EnvironmentVariables["NO_BUILD"] = "1";
        info.EnvironmentVariables["WEB_PORT"] = WebPort.ToString();
        info.EnvironmentVariables["FCGI_PORT"] = Environment.GetEnvironmentVariable("FCGI_PORT") ?? "19099";
        info.EnvironmentVariables["SERVER_PORT"] = Environment.GetEnvironmentVariable("SERVER_PORT") ?? "14021";
        using (var process = Process.Start(info))
        {
            process.WaitForExit();
            return process.ExitCode;
        }
    }

    private static string findRoot()
    {
        var dir = Path.GetDirectoryName(typeof(SiteFixture).Assembly.Location);
        while (!File.Exists(Path.Combine(dir, "console.sh")))
            dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        return dir;
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }
