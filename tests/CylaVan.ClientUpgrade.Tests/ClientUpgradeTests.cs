using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CylaVan.ClientUpgrade;
using Xunit;

// A made install: the console folder (old version), the helper's folder (new version, with the
// helper program itself, as the console unpacks it) and the backup folder. Needs an X display
// (test.sh runs the tests under Xvfb).
class Layout
{
    public readonly string Root = Path.Combine(Path.GetTempPath(), "upgrade-" + Guid.NewGuid());
    public string Console => Path.Combine(Root, "Console");
    public string Helper => Path.Combine(Root, "Helper");
    public string Backup => Path.Combine(Root, "Backup");
    public string Marker => Path.Combine(Root, "started.txt");

    public Layout()
    {
        Put(Console, "data.txt", "old"); Put(Console, "sub/a.txt", "old"); Put(Console, "oldonly.txt", "old");
        Put(Console, "Versions/1.0/v.txt", "old");
        Put(Helper, "data.txt", "new"); Put(Helper, "sub/a.txt", "new"); Put(Helper, "sub/Versions/z.txt", "new");
        Put(Helper, "Versions/x.txt", "new"); Put(Helper, "console/y.txt", "new");
        // The console program: a script that notes where and how it was started.
        Put(Helper, "RalreNex.Console.exe", "#!/bin/sh\necho \"$PWD|$*\" > \"" + Marker + "\"\n");
        Process.Start("chmod", "+x \"" + Path.Combine(Helper, "RalreNex.Console.exe") + "\"").WaitForExit();
        var bin = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
        foreach (var f in Directory.GetFiles(bin, "System.*.dll").Append(typeof(MainForm).Assembly.Location))
            File.Copy(f, Path.Combine(Helper, Path.GetFileName(f)));
    }

    public static void Put(string dir, string name, string text)
    {
        var path = Path.Combine(dir, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    public string Read(string dir, string name) => File.Exists(Path.Combine(dir, name)) ? File.ReadAllText(Path.Combine(dir, name)) : null;

    // Runs the helper from its folder as the console starts it; returns the exit code.
    public int Run(params string[] args)
    {
        var p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Helper, "CylaVan.ClientUpgrade.exe") + "\" " +
            string.Join(" ", args.Select(a => "\"" + a + "\""))) { UseShellExecute = false });
        Assert.True(p.WaitForExit(60000));
        return p.ExitCode;
    }

    public string Started()
    {
        for (int i = 0; i < 100 && !File.Exists(Marker); i++) Thread.Sleep(100);
        Thread.Sleep(100);
        return File.Exists(Marker) ? File.ReadAllText(Marker).Trim() : null;
    }
}

public class ClientUpgradeTests : IDisposable
{
    readonly Layout t = new Layout();
    public void Dispose() => Directory.Delete(t.Root, true);

    const string OldExe = "RalreNex.Enterprise.Console.exe";

    [Fact]
    public void UpgradeWaitsBacksUpCopiesAndRestartsTheConsole()
    {
        var console = Process.Start("sleep", "2");
        Assert.Equal(0, t.Run($"{console.Id}|{t.Backup}|{Path.Combine(t.Console, OldExe)}", "-autoconnect:a@b"));
        Assert.True(console.HasExited);
        // The old version is in the backup, without its top-level Versions folder.
        Assert.Equal("old", t.Read(t.Backup, "sub/a.txt"));
        Assert.Equal("old", t.Read(t.Backup, "oldonly.txt"));
        Assert.False(Directory.Exists(Path.Combine(t.Backup, "Versions")));
        // The console folder was emptied and holds the new version.
        Assert.Equal("new", t.Read(t.Console, "data.txt"));
        Assert.Equal("new", t.Read(t.Console, "sub/a.txt"));
        Assert.Null(t.Read(t.Console, "oldonly.txt"));
        Assert.Null(t.Read(t.Console, "Versions/1.0/v.txt"));
        // Top-level Versions/Console and the helper itself are not copied; nested folders are.
        Assert.Equal("new", t.Read(t.Console, "sub/Versions/z.txt"));
        Assert.False(Directory.Exists(Path.Combine(t.Console, "Versions")));
        Assert.False(Directory.Exists(Path.Combine(t.Console, "console")));
        Assert.False(File.Exists(Path.Combine(t.Console, "CylaVan.ClientUpgrade.exe")));
        // The old program name is started under its new name, with -clean: naming the helper folder.
        Assert.Equal($"{t.Console}|-clean:{t.Helper} -autoconnect:a@b", t.Started());
    }

    [Fact]
    public void NonUpgradeRestoresTheBackupAndRestartsTheConsole()
    {
        Layout.Put(t.Backup, "data.txt", "bak");
        Layout.Put(t.Backup, OldExe, File.ReadAllText(Path.Combine(t.Helper, "RalreNex.Console.exe")));
        Process.Start("chmod", "+x \"" + Path.Combine(t.Backup, OldExe) + "\"").WaitForExit();
        Assert.Equal(0, t.Run($"{int.MaxValue}|{t.Backup}|{Path.Combine(t.Console, OldExe)}", "-nonupgrade"));
        Assert.Equal("bak", t.Read(t.Console, "data.txt"));   // the backup is copied last
        Assert.Equal("new", t.Read(t.Console, "sub/a.txt"));  // after the helper folder
        Assert.Equal("old", t.Read(t.Console, "oldonly.txt")); // nothing is cleaned
        Assert.Equal($"{t.Console}|-clean:{t.Backup} -nonupgrade", t.Started()); // name kept
    }

    [Theory]
    [InlineData("1|{0}")]
    [InlineData("1|{0}|{1}|extra")]
    public void AFirstArgumentWithoutThreePartsChangesNothing(string arg)
    {
        Assert.Equal(0, t.Run(string.Format(arg, t.Backup, Path.Combine(t.Console, OldExe))));
        Assert.Equal("old", t.Read(t.Console, "data.txt"));
        Assert.False(Directory.Exists(t.Backup));
        Assert.False(File.Exists(t.Marker));
    }

    // Answers the next message box the form shows.
    static void Answer(Form main, DialogResult result)
    {
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList()) { timer.Stop(); box.DialogResult = result; }
        };
        timer.Start();
    }

    [Fact]
    public void CancelDuringBackupLeavesTheConsoleAsItWas()
    {
        for (int i = 0; i < 3000; i++) Layout.Put(t.Console, "many/f" + i, "");
        var form = new MainForm();
        form.Initialize(t.Helper, t.Console, t.Backup);
        Control state = form.Controls["m_lblState"], cancel = form.Controls["m_btnCancel"];
        state.TextChanged += (s, e) =>
        {
            if (state.Text == "Backup current version...")
                form.BeginInvoke(new Action(() => { Answer(form, DialogResult.Yes); ((Button)cancel).PerformClick(); }));
        };
        Application.Run(form);
        Assert.False(form.Success);
        Assert.True(Directory.GetFiles(Path.Combine(t.Backup, "many")).Length < 3000);
        Assert.Equal("old", t.Read(t.Console, "data.txt"));
        Assert.Equal("old", t.Read(t.Console, "oldonly.txt"));
        Assert.Null(t.Read(t.Console, "RalreNex.Console.exe"));
    }

    [Fact]
    public void AFailedCopyRollsTheConsoleBackFromTheBackup()
    {
        var form = new MainForm();
        form.Initialize(Path.Combine(t.Root, "missing"), t.Console, t.Backup); // no new files to copy
        Answer(form, DialogResult.OK); // the error box
        Application.Run(form);
        Assert.False(form.Success);
        Assert.Equal("old", t.Read(t.Console, "data.txt"));
        Assert.Equal("old", t.Read(t.Console, "sub/a.txt"));
        Assert.Equal("old", t.Read(t.Console, "oldonly.txt"));
    }
}
