using System;
using System.IO;
using System.Linq;
using System.Text;
using GALVETIX.Localization;
using Xunit;

// The active language is process-wide, so every test that sets it lives in this one class.
public class LocalizationTests
{
    // Writes a key the way language files hold it: UTF-8, zero-padded to 8-byte blocks, each block
    // enciphered with the 32-round cipher and key words that LocalizationStorage reads them with.
    static string Key(string text)
    {
        var data = Encoding.UTF8.GetBytes(text);
        Array.Resize(ref data, (data.Length + 7) / 8 * 8);
        uint a = 0xAF890564, b = 0xED2578AC, c = 0x7643FBC1, d = 0x3DA079E2, delta = 0x9E3779B9;
        var hex = new StringBuilder();
        for (int i = 0; i < data.Length; i += 8)
        {
            uint v0 = (uint)(data[i] << 24 | data[i + 1] << 16 | data[i + 2] << 8 | data[i + 3]);
            uint v1 = (uint)(data[i + 4] << 24 | data[i + 5] << 16 | data[i + 6] << 8 | data[i + 7]);
            uint sum = 0;
            for (int j = 0; j < 32; j++)
            {
                sum += delta;
                v0 += ((v1 << 4) + a) ^ (v1 + sum) ^ ((v1 >> 5) + b);
                v1 += ((v0 << 4) + c) ^ (v0 + sum) ^ ((v0 >> 5) + d);
            }
            hex.Append(v0.ToString("X8")).Append(v1.ToString("X8"));
        }
        return hex.ToString();
    }

    static string Row(string kind, string key, string value) =>
        $"<Row Parameter=\"{kind}\"><Cell Parameter=\"key\">{key}</Cell><Cell Parameter=\"value\">{value}</Cell></Row>";

    static string Write(string dir, string name, params string[] rows)
    {
        Directory.CreateDirectory(dir);
        var path = Path.Combine(dir, name);
        File.WriteAllText(path, "<Language><Table><Group>" + string.Concat(rows) + "</Group></Table></Language>");
        return path;
    }

    static string NewDir() => Path.Combine(Path.GetTempPath(), "lang-" + Guid.NewGuid());

    [Fact]
    public void LoadsALanguageFileAndLooksTextsUp()
    {
        var dir = NewDir();
        var de = Write(dir, "lang.de.lxml",
            Row("text", Key("MainForm_Title"), "Hauptfenster"),
            Row("text", Key("MainForm_Title"), "second wins not"),
            Row("note", Key("Skipped"), "not a text row"),
            Row("text", Key("Ünïcode key, longer than one block"), "Umlaut"));
        var fr = Write(dir, "lang.fr.lxml", Row("text", Key("MainForm_Title"), "Fenêtre"));

        LocalizationStorage.SetLocalization(de);
        Assert.Equal("Hauptfenster", LocalizationStorage.GetLocalizedString("MainForm_Title"));
        Assert.Equal("Umlaut", LocalizationStorage.GetLocalizedString("Ünïcode key, longer than one block"));
        Assert.Null(LocalizationStorage.GetLocalizedString("Skipped"));
        Assert.Null(LocalizationStorage.GetLocalizedString("Unknown"));

        LocalizationStorage.SetLocalization(fr);
        Assert.Equal("Fenêtre", LocalizationStorage.GetLocalizedString("MainForm_Title"));
        LocalizationStorage.SetLocalization(Path.Combine(dir, "lang.xx.lxml")); // missing: unchanged
        Assert.Equal("Fenêtre", LocalizationStorage.GetLocalizedString("MainForm_Title"));

        File.Delete(de); // loaded files are kept: switching back needs no reread
        Write(dir, "lang.de.lxml");
        LocalizationStorage.SetLocalization(de);
        Assert.Equal("Hauptfenster", LocalizationStorage.GetLocalizedString("MainForm_Title"));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ABrokenFileThrowsFileLoadExceptionAndKeepsTheLanguage()
    {
        var dir = NewDir();
        var good = Write(dir, "lang.en.lxml", Row("text", Key("Ok"), "OK"));
        LocalizationStorage.SetLocalization(good);
        foreach (var bad in new[] { Write(dir, "lang.a.lxml", Row("text", "zz", "bad hex")),
                                    Write(dir, "lang.b.lxml", "<Row>no Parameter</Row>"),
                                    Write(dir, "lang.c.lxml", "<Row") })
            Assert.Throws<FileLoadException>(() => LocalizationStorage.SetLocalization(bad));
        Assert.Equal("OK", LocalizationStorage.GetLocalizedString("Ok"));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ListsInstalledLanguagesFromTheTemplate()
    {
        var dir = NewDir();
        foreach (var name in new[] { "lang.de.lxml", "lang.fr-FR.lxml", "lang.notaculture.lxml", "lang.lxml", "other.en.lxml" })
            Write(dir, name);
        var cultures = LocalizationStorage.GetInstalledCultures(Path.Combine(dir, "lang.{0}.lxml"));
        Assert.Equal(new[] { "de", "fr-FR" }, cultures.Select(c => c.Name).OrderBy(n => n));
        Assert.Empty(LocalizationStorage.GetInstalledCultures(Path.Combine(dir, "missing", "lang.{0}.lxml")));
        Assert.Empty(LocalizationStorage.GetInstalledCultures(""));
        Directory.Delete(dir, true);
    }
}
