using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Galvetix.Common;
using Galvetix.Common.User;
using Microsoft.Win32;
using NLog;
using NLog.Targets;
using Xunit;

namespace GALVETIX.Common.Tests
{
    public class NsTests
    {
        [Fact]
        public void Convert_ReadsGoodInputAndFallsBackOnBad()
        {
            Assert.Equal(1234, NsConvert.toInt("1,234"));
            Assert.Equal(0, NsConvert.toInt("1.5"));
            Assert.Equal(12.5m, NsConvert.toDecimal(" 12.5 "));
            Assert.Equal("a b", NsConvert.toString(" a b "));
            Assert.Equal(new DateTime(2024, 4, 1), NsConvert.toDateTime("202404"));
            Assert.Equal(new DateTime(2024, 4, 1, 13, 5, 0), NsConvert.toDateTime("202404011305"));
            Assert.Equal(new DateTime(1800, 1, 1), NsConvert.toDateTime("not a date"));
            Assert.Equal(new DateTime(2099, 12, 31), NsConvert.toDateTime(null, "E"));
            Assert.Equal("1234567", NsConvert.toPostNo("１２３－４５６７"));
            Assert.Equal("", NsConvert.toPostNo("99-99x"));
            Assert.Equal(DBNull.Value, NsConvert.ToDBDate(""));
            Assert.Equal(new DateTime(2024, 4, 1), NsConvert.ToDBDate("20240401"));
            Assert.Equal(DBNull.Value, NsConvert.ToDBString(null));
            Assert.Equal(0, NsConvert.ToDBInteger(null));
        }

        [Fact]
        public void DispDate_ShowsEraOrGregorian()
        {
            var date = new DateTime(2024, 4, 1, 15, 30, 0);
            Assert.Equal("R06/04/01", NsConvert.toDispDateForList(date));
            Assert.Equal("2024/04/01 15:30", NsConvert.toDispDateForList(date, "3", false));
            Assert.Equal("H31/04/30", NsConvert.toDispDateForList(new DateTime(2019, 4, 30)));
            Assert.Equal("R令和06年", NsConvert.toDispDate(date, "ggyy年", true, true));
            Assert.Equal("", NsConvert.toDispDateForList("garbage"));
        }

        [Fact]
        public void Check_AcceptsGoodAndRejectsBadInput()
        {
            Assert.True(NsCheck.IsPostNo("１２３－４５６７"));
            Assert.False(NsCheck.IsPostNo("123-456"));
            Assert.True(NsCheck.IsPostNo("", true));
            Assert.False(NsCheck.IsPostNo(" ", false));
            Assert.True(NsCheck.IsMail("a.b@example.co.jp"));
            Assert.False(NsCheck.IsMail("a@b"));
            Assert.True(NsCheck.IsTelNo("03-1234-5678"));
            Assert.False(NsCheck.IsTelNo("03-123-456"));
            Assert.True(NsCheck.IsNumeric("-12.5"));
            Assert.False(NsCheck.IsNumeric("12a", false));
            Assert.True(NsCheck.IsDecimal("1.5"));
            Assert.False(NsCheck.IsDecimal(".5"));
            Assert.True(NsCheck.IsLength("ab", 5, 2));
            Assert.False(NsCheck.IsLength("a", 5, 2));
            Assert.True(NsCheck.IsHiragana("ひらがな"));
            Assert.False(NsCheck.IsHiragana("カタカナ"));
            Assert.True(NsCheck.IsFullWidthKana("カタカナー"));
            Assert.True(NsCheck.IsWide("全角"));
            Assert.False(NsCheck.IsWide("半角a"));
            Assert.True(NsCheck.IsHalfWidthKana("ｶﾅ"));
            Assert.False(NsCheck.IsPassword("パス"));
            Assert.True(NsCheck.IsURL("https://example.com/"));
            Assert.False(NsCheck.IsDBDate(new DateTime(2099, 12, 31)));
            Assert.True(NsCheck.IsDBDate("2024/04/01"));

            var table = new DataTable();
            table.Columns.Add("a");
            table.Columns.Add("b");
            table.Rows.Add("1", "x");
            table.Rows.Add("1", "y");
            Assert.True(NsCheck.IsUniqueInTable(table, new List<string> { "a", "b" }));
            Assert.False(NsCheck.IsUniqueInTable(table, new List<int> { 0 }));
            Assert.False(NsCheck.IsUniqueInColumn(table.Columns[0]));
        }

        [Fact]
        public void Settings_IniXmlAndRegistryReadBack()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "galvetix-ns-" + Guid.NewGuid())).FullName;
            try
            {
                var ini = Path.Combine(dir, "ShSetting.ini");
                NsProc.SetIniValue(ini, "Files", "Help", "ヘルプ");
                NsProc.SetIniValue(ini, "Option", "JGY", "1");
                NsProc.SetIniValue(ini, "Files", "Help", "HELP2");
                Assert.Equal("HELP2", NsProc.GetIniValue(ini, "files", "HELP"));
                Assert.Equal("1", NsProc.GetIniValue(ini, "Option", "JGY"));
                Assert.Equal("", NsProc.GetIniValue(ini, "Option", "Missing"));

                var xml = Path.Combine(dir, "setting.xml");
                Assert.Equal("", NsProc.GetXmlValue(xml, "/Settings/Db/Server"));
                NsProc.SetXmlValue(xml, "/Settings/Db/Server", "127.0.0.1");
                NsProc.SetXmlValue(xml, "/Settings/Db/Name", "main");
                Assert.Equal("127.0.0.1", NsProc.GetXmlValue(xml, "/Settings/Db/Server"));
                Assert.Equal("main", NsProc.GetXmlValue(xml, "/Settings/Db/Name"));

                using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\GalvetixCommonTests"))
                    key.SetValue("Name", "abc\0xyz");
                Assert.Equal("abc", NsProc.GetRegistoryValueFromCurrentUser(@"SOFTWARE\GalvetixCommonTests", "Name"));
                Assert.Equal("", NsProc.GetRegistoryValueFromCurrentUser(@"SOFTWARE\GalvetixCommonTests", "Missing"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\GalvetixCommonTests", false);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void InitializeSystem_ReadsRegistryAndIniOrNamesWhatIsMissing()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "galvetix-sys-" + Guid.NewGuid())).FullName;
            try
            {
                Assert.Equal("システム情報を取得できませんでした。（A001）", NsSystem.InitializeSystem());

                foreach (var sub in new[] { "app", "user/Setting", "db", "help", "form" })
                    Directory.CreateDirectory(Path.Combine(dir, sub));
                using (var option = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Rennolia\Option"))
                    option.SetValue("ASP", "1");
                using (var folder = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Rennolia\Folder"))
                {
                    folder.SetValue("ExeFolder", Path.Combine(dir, "app"));
                    folder.SetValue("UserFolder", Path.Combine(dir, "user"));
                }
                Assert.Equal("システムファイルが存在しません。（S001）", NsSystem.InitializeSystem());

                var ini = Path.Combine(dir, "user", "Setting", "ShSetting.ini");
                File.WriteAllText(ini, "[Files]\nRemoteDB=" + Path.Combine(dir, "db") + "\nHelp=" + Path.Combine(dir, "help") + "/\nForm=" + Path.Combine(dir, "form") + "\n[Option]\nJGY=0\nVersion=2.1\n");
                File.WriteAllText(Path.Combine(dir, "app", "ShSetting.ini"), "[User]\nUserID=123456\n");

                Assert.Equal("", NsSystem.InitializeSystem());
                Assert.Equal(Path.Combine(dir, "db") + "\\", NsSystem.SystemInfo._dataDirectory);
                Assert.Equal(Path.Combine(dir, "help") + "/", NsSystem.SystemInfo._helpDirectory);
                Assert.Equal("2.1", NsSystem.SystemInfo._version);
                Assert.Equal("123456", NsSystem.SystemInfo._custNo);
                Assert.Equal("0", NsSystem.SystemInfo._demoFlg);
                Assert.True(NsSystem.IsFirstStartup());
                Assert.Null(NsSystem.SystemInfo._aspUserName);
                Assert.Equal("SHUR3456ME", NsSystem.GetCustomerSpecificMenuName(NsSystem.SystemInfo._custNo));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Rennolia", false);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ErrorLog_WritesExceptionWithNamedProperties()
        {
            var target = new MemoryTarget { Layout = "${message}|${event-properties:ProgramID}|${event-properties:JgySeq}|${event-properties:Other5}|${exception:format=Message}" };
            var config = new NLog.Config.LoggingConfiguration();
            config.AddRuleForAllLevels(target);
            LogManager.Configuration = config;
            UserSetting.SelectedJgy = "7";

            NsLog.ErrorLog(new InvalidOperationException("boom"), "P01", other5: "x");
            NsLog.ErrorLog(new Exception("second"), "P02", jgySeq: "9");

            Assert.Equal(new[] { "処理中に例外が発生しました。|P01|7|x|boom", "処理中に例外が発生しました。|P02|9||second" }, target.Logs);
        }
    }
}
