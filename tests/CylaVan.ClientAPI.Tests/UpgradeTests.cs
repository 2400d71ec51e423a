using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CylaVan.ClientAPI;
using CylaVan.ClientAPI.UpgradeClient;
using Xunit;

// The console program copy in Console\ of a made install reads this as its file version.
[assembly: AssemblyFileVersion("5.4.0.100")]

public class UpgradeTests : IDisposable
{
    readonly string root = Path.Combine(Path.GetTempPath(), "install-" + Guid.NewGuid());
    static readonly byte[] Installer = ReadInstaller();

    static byte[] ReadInstaller()
    {
        using (var s = CylaVan.Objects.Settings.GetInstaller())
        using (var m = new MemoryStream()) { s.CopyTo(m); return m.ToArray(); }
    }

    public void Dispose() { if (Directory.Exists(root)) Directory.Delete(root, true); }

    void Put(string name, byte[] data)
    {
        var p = Path.Combine(root, name);
        Directory.CreateDirectory(Path.GetDirectoryName(p));
        File.WriteAllBytes(p, data);
    }

    // Runs body in an application domain whose entry program is root\program, as UpgradeManager
    // sees the console that uses it; the program is the upgrade helper, which ends at once when
    // started without arguments. Values travel through the domain's data.
    static AppDomain Run(string program, CrossAppDomainDelegate body, params (string, object)[] data)
    {
        var domain = AppDomain.CreateDomain("console", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(UpgradeTests).Assembly.Location) });
        foreach (var (k, v) in data) domain.SetData(k, v);
        domain.ExecuteAssembly(program, new string[0]);
        domain.DoCallBack(body);
        return domain;
    }

    static string Describe(UpgradeValidationInfo i) => $"{i.AppFileName} {i.AllowUpgradeTargetApp} default={i.DefaultVersion} upgradeDefault={i.UpgradeDefault} exists={i.VersionExists}";

    [Fact]
    public void TestUpgrade_NamesTheProgramByServerVersion()
    {
        var current = typeof(Client).Assembly.GetName().Version;
        Assert.Equal($"RalreNex.Enterprise.Console.exe True default={current} upgradeDefault=True exists=False",
            Describe(UpgradeManager.TestUpgrade(ConsoleApplicationType.RalreNex, new Version(5, 3))));
        // The one-window console cannot go back below 5.4.0.2180.
        Assert.Equal($"RalreNex.Console.exe False default={current} upgradeDefault=True exists=False",
            Describe(UpgradeManager.TestUpgrade(ConsoleApplicationType.RalreNexOne, new Version(5, 4, 0, 100))));
        Assert.Equal("RalreNex.One.exe True", string.Join(" ", Describe(UpgradeManager.TestUpgrade(ConsoleApplicationType.RalreNexOne, new Version(5, 4, 0, 2180))).Split(' ').Take(2)));
    }

    static void testUpgradeFromVersionsFolder()
    {
        var d = AppDomain.CurrentDomain;
        foreach (var v in new[] { "5.4.0.100", "5.4.0.50", "5.4.0.60" })
            d.SetData(v, Describe(UpgradeManager.TestUpgrade(ConsoleApplicationType.RalreNex, Version.Parse(v))));
    }

    [Fact]
    public void TestUpgrade_FromAnOlderVersion_ComparesWithTheDefaultConsoleAndLooksForTheVersionFolder()
    {
        Put(@"Versions/5.4.0.20/RalreNex.Console.exe", Installer);          // the running console
        Put(@"Console/RalreNex.Console.exe", File.ReadAllBytes(typeof(UpgradeTests).Assembly.Location)); // file version 5.4.0.100
        Put(@"Versions/5.4.0.50/RalreNex.Console.exe", new byte[1]);
        var d = Run(Path.Combine(root, "Versions/5.4.0.20/RalreNex.Console.exe"), testUpgradeFromVersionsFolder);
        Assert.Equal("RalreNex.Console.exe True default=5.4.0.100 upgradeDefault=True exists=True", d.GetData("5.4.0.100"));
        Assert.Equal("RalreNex.Console.exe True default=5.4.0.100 upgradeDefault=False exists=True", d.GetData("5.4.0.50"));
        Assert.Equal("RalreNex.Console.exe True default=5.4.0.100 upgradeDefault=False exists=False", d.GetData("5.4.0.60"));
        AppDomain.Unload(d);
    }

    static void upgradeFromVersionsFolder()
    {
        var d = AppDomain.CurrentDomain;
        var version = (Version)d.GetData("version");
        var profile = new ConnectionParameters { Password = "pw" };
        var manager = new UpgradeManager(profile) { UpgradeInfo = UpgradeManager.TestUpgrade(ConsoleApplicationType.RalreNex, version) };
        manager.UpgradeProgress += (s, e) => d.SetData("progress", d.GetData("progress") + e.Info + ";");
        manager.Start(version, true);
        d.SetData("uid", profile.UID.ToString());
    }

    // The command line of the running process whose program is file, or null.
    static string[] FindProcess(string file, out int pid)
    {
        for (int i = 0; i < 100; i++, Thread.Sleep(100))
            foreach (var dir in Directory.GetDirectories("/proc").Where(p => Path.GetFileName(p).All(char.IsDigit)))
            {
                string[] args;
                try { args = File.ReadAllText(Path.Combine(dir, "cmdline")).Split('\0'); } catch { continue; }
                int at = Array.IndexOf(args, file);
                if (at >= 0) { pid = int.Parse(Path.GetFileName(dir)); return args.Skip(at + 1).ToArray(); }
            }
        pid = 0;
        return null;
    }

    [Fact]
    public void Start_FromALocalVersionFolder_CopiesItWithTheHelperAndStartsTheHelper()
    {
        var version = new Version(5, 4, 0, new Random().Next(1000, 60000));
        Put(@"Console/RalreNex.Console.exe", Installer);                    // the running console
        Put($@"Versions/{version}/data.txt", new byte[] { 1 });
        Put($@"Versions/{version}/sub/a.txt", new byte[] { 2 });
        string upgrade = Path.Combine(Path.GetTempPath(), "Upgrade_" + version);
        try
        {
            var d = Run(Path.Combine(root, "Console/RalreNex.Console.exe"), upgradeFromVersionsFolder, ("version", version));
            Assert.Equal(new byte[] { 2 }, File.ReadAllBytes(Path.Combine(upgrade, "sub/a.txt")));
            Assert.Equal(Installer, File.ReadAllBytes(Path.Combine(upgrade, "Install.exe")));
            var args = FindProcess(Path.Combine(upgrade, "Install.exe"), out int pid);
            Assert.NotNull(args);
            Process.GetProcessById(pid).Kill();
            var current = typeof(Client).Assembly.GetName().Version;
            Assert.Equal($"{Process.GetCurrentProcess().Id}|{Path.Combine(root, "Versions", current.ToString())}|{Path.Combine(root, "Console", "RalreNex.Console.exe")}", args[0]);
            Assert.Equal($"-autoconnect:{d.GetData("uid")}@pw", args[1]);
            Assert.Equal("Preparing the upgrade...;Upgrade finished.;", d.GetData("progress"));
            AppDomain.Unload(d);
        }
        finally
        {
            if (Directory.Exists(upgrade)) Directory.Delete(upgrade, true);
        }
    }
}
