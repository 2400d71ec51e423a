using System;
using GALVETIX.Description;
using Xunit;

// Config builds a WinForms control on first use: run under Xvfb (test.sh does).
public class ConfigTests
{
    [Fact]
    public void GivesProductAndCompanyIdentity()
    {
        Assert.Equal("RalreNex Plus", Config.ProductName);
        Assert.Equal("RalreNex Plus", Config.ProductFolder);
        Assert.Equal("Prinoren Software", Config.CompanyName);
        Assert.Contains(Config.CompanyName, Config.Copyright);
        Assert.Equal("trbomap", Config.MapFileExtention);
        Assert.False(Config.HasAddress);
        Assert.True(Config.HasEmail && Config.HasWebSite && Config.HasFeedback);
        Assert.StartsWith(Config.WebSite, Config.Feedback);
    }

    [Fact]
    public void GivesFileServiceAndDatabaseNames()
    {
        Assert.Equal("RalreNex.Enterprise.Console", Config.ConsoleFileBase);
        Assert.Equal("RalreNex.Server.exe", Config.ServerApplicationFile);
        Assert.Equal("RalreNex.Agent", Config.AgentServiceName);
        Assert.Equal("Server.Service.exe", Config.ServerServiceFile);
        Assert.Equal("RalreNex.Server", Config.DatabaseVersionName);
        Assert.Equal("RalreNex", Config.DatabaseDefaultName);
    }

    [Fact]
    public void BuildsCaptionsFromMajorAndMinorVersion()
    {
        var v = new Version(6, 1, 7, 9);
        Assert.Equal("RalreNex Plus 6.1 / Dispatch Console", Config.GetConsoleApplicationCaption(v));
        Assert.Equal("RalreNex Plus 6.1 / Server", Config.GetServerApplicationCaption(v));
        Assert.Equal("RalreNex Plus 6.1 / Agent", Config.GetAgentApplicationCaption(v));
        Assert.Equal("RalreNex Plus Server 6.1", Config.GetServerServiceCaption(v));
        Assert.Equal("RalreNex Plus Agent 6.1", Config.GetAgentServiceCaption(v));
    }

    [Fact]
    public void GivesSplashAboutAndIcons()
    {
        Assert.Equal(new System.Drawing.Size(439, 315), Config.ImageSplash.Size);
        Assert.Equal(new System.Drawing.Size(409, 130), Config.ImageAbout.Size);
        Assert.Same(Config.ImageSplash, Config.ImageSplash);
        foreach (var icon in new[] { Config.IconAgent, Config.IconServer, Config.IconConsole, Config.IconConfig })
            Assert.Equal(32, icon.Width);
    }
}
