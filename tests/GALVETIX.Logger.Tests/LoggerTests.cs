using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GALVETIX.Logger;
using Xunit;

// Every test that uses the process logger lives in this one class, so none run in parallel.
public class LoggerTests
{
    class Capture : ILogger
    {
        public List<string> Lines = new List<string>();
        public LogSeverity LoggingLevel { get; set; }
        public void WriteLog(Exception ex) => Lines.Add("ex " + ex.Message);
        public void WriteLog(LogSeverity severity, string message) => Lines.Add(severity + " " + message);
    }

    static string TempFile() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");

    [Fact]
    public void ProcessLoggerFansOutToRegisteredOutputs()
    {
        var primary = new Capture { LoggingLevel = LogSeverity.Debug };
        var extra = new Capture();
        var old = ((LoggerMulti)Settings.Logger).Loggers[0];
        Settings.Logger = primary;
        Settings.RegisterExtendedLogger(extra);
        try
        {
            Settings.Logger.WriteLog(LogSeverity.Info, "hello");
            new InvalidOperationException("boom").WriteLog();
            Assert.Equal(new[] { "Information hello", "ex boom" }, primary.Lines);
            Assert.Equal(primary.Lines, extra.Lines);
            Assert.Same(primary, ((LoggerMulti)Settings.Logger).Loggers[0]);
            Assert.Equal(LogSeverity.Debug, Settings.Logger.LoggingLevel); // lowest of the outputs
        }
        finally { Settings.UnregisterExtendedLogger(extra); Settings.Logger = old; }
        Settings.Logger.WriteLog(LogSeverity.Error, "after");
        Assert.Equal(2, extra.Lines.Count);
    }

    [Fact]
    public void FileOutputThatCannotWriteDoesNotStopTheOthers()
    {
        var after = new Capture();
        var multi = new LoggerMulti(new LoggerEmpty(), new LoggerFile(Path.Combine("/nonexistent", "x.log")), after);
        multi.WriteLog(LogSeverity.Error, "x");
        Assert.Single(after.Lines);
        Assert.Equal(LogSeverity.Error, new LoggerMulti().LoggingLevel);
        Assert.Equal(LogSeverity.Warning, new LoggerMulti(new LoggerEmpty()).LoggingLevel);
    }

    [Fact]
    public void FileLoggerAppendsRecordsFromWarningUp()
    {
        var file = TempFile();
        var log = new LoggerFile(file);
        log.WriteLog(LogSeverity.Information, "dropped");
        log.WriteLog(LogSeverity.Warning, "kept");
        log.WriteLog(new IOException("disk"));
        var text = File.ReadAllText(file);
        Assert.DoesNotContain("dropped", text);
        Assert.Matches(@"^\d{4}-\d\d-\d\dT[0-9:.]+[+-]\d\d:\d\d Warning: kept\r?\n", text);
        Assert.Contains("Error: System.IO.IOException; disk", text);
        Assert.Contains("------------ StackTrace ------------", text);
        File.Delete(file);
    }

    [Fact]
    public void FileLoggerEmptiesTheFileOnceItExceedsTheCap()
    {
        var file = TempFile();
        File.WriteAllBytes(file, new byte[LoggerFile.MinimumLogSize]);
        var log = new LoggerFile(file, 1000); // raised to the 2 MB minimum
        log.WriteLog(LogSeverity.Error, "first");
        Assert.True(new FileInfo(file).Length > LoggerFile.MinimumLogSize); // at the cap: kept
        log.WriteLog(LogSeverity.Error, "second");
        Assert.EndsWith("Error: second" + Environment.NewLine, File.ReadAllText(file));
        Assert.True(new FileInfo(file).Length < 100);
        File.Delete(file);
    }

    [Fact]
    public void ConsoleLoggerWritesFromItsLevelUp()
    {
        var old = Console.Out;
        var sw = new StringWriter();
        Console.SetOut(sw);
        try
        {
            var log = new LoggerConsole { LoggingLevel = LogSeverity.Warning };
            log.WriteLog(LogSeverity.Debug, "dropped");
            log.WriteLog(LogSeverity.Warn, "shown");
            log.WriteLog(new Exception("bad"));
            new LoggerDebug().WriteLog(LogSeverity.Error, "nothing");
        }
        finally { Console.SetOut(old); }
        var lines = sw.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(2, lines.Length);
        Assert.EndsWith(": Warning: shown", lines[0]);
        Assert.EndsWith(": Error: bad", lines[1]);
    }

    [Fact]
    public void DistinctLoggerWritesAKeyOncePerSpan()
    {
        var cap = new Capture();
        Settings.RegisterExtendedLogger(cap);
        try
        {
            var span = TimeSpan.FromMilliseconds(300);
            var key = Guid.NewGuid().ToString();
            DistinctLogger.WriteLog(LogSeverity.Error, key, "one", span);
            DistinctLogger.WriteLog(LogSeverity.Error, key, "two", span);
            DistinctLogger.WriteLog(new Exception(key + "x"), span);
            DistinctLogger.WriteLog(new Exception(key + "x"), span);
            Thread.Sleep(400);
            DistinctLogger.WriteLog(LogSeverity.Error, key, "three", span);
            Assert.Equal(new[] { "Error one", "ex " + key + "x", "Error three" }, cap.Lines);
        }
        finally { Settings.UnregisterExtendedLogger(cap); }
    }

    [Fact]
    public void ExceptionRecordUnwrapsAggregatesAndWalksInnerChain()
    {
        var inner = new ArgumentException("root cause");
        var rec = Settings.GetLogRecord(new AggregateException(new InvalidOperationException("middle", inner)));
        Assert.Contains("Error: System.InvalidOperationException; middle", rec);
        Assert.Contains("------------ Inner Exception ------------ " + Environment.NewLine + "root cause", rec);
        Assert.Contains("formatted", Settings.GetLogRecord(new Exception("e"), sb => sb.Append("formatted")));
        // Process resource counts are Windows-only; elsewhere they are silently left out.
        Assert.Contains("------------ End", Settings.GetLogRecord(new OutOfMemoryException()));
    }
}
