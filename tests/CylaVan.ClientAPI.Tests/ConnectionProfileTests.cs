using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Network;
using CylaVan.ClientAPI;
using CylaVan.ClientAPI.UpgradeClient;
using Xunit;

// The profile store is one process-wide Settings object, so its tests run one after another.
public class ConnectionProfileTests : IDisposable
{
    readonly string path = Path.Combine(Path.GetTempPath(), "connections-" + Guid.NewGuid() + ".config");
    readonly int maxDelay = NetworkConfig.MaxDelay;
    public void Dispose() { File.Delete(path); NetworkConfig.MaxDelay = maxDelay; }

    [Fact]
    public void SavedProfilesLoadBack_WithThePasswordEncryptedOnDisk()
    {
        var s = Settings.Instance;
        var main = new ConnectionParameters { Name = "Main", Login = "operator", Password = "secret", SavePassword = true, ConsoleType = ConsoleApplicationType.RalreNexDispatch };
        main.ServersList.Add(new ServerParameters("main.example", 4100) { ConnectDuration = TimeSpan.FromSeconds(30) });
        main.ServersList.Add(new ServerParameters("reserve.example", 4021) { Used = false });
        var domain = new ConnectionParameters { Name = "Domain", TypeIdentity = IdentityType.Windows, Login = "someone", Password = "pw", SavePassword = false };
        s.CommonSettings.LastConnectedUid = main.UID;
        NetworkConfig.MaxDelay = 2500;
        s.SaveConnectionParameters(path, new List<ConnectionParameters> { main, domain });
        Assert.DoesNotContain("secret", File.ReadAllText(path));

        s.CommonSettings.LastConnectedUid = Guid.Empty;
        NetworkConfig.MaxDelay = 1000;
        s.LoadConnectionParameters(path);

        Assert.Equal(2500, NetworkConfig.MaxDelay);
        Assert.Equal(2, s.ConnectionParametersList.Count);
        var m = s.FindConnectionParameters(main.UID);
        Assert.Same(m, s.LastConnection);
        Assert.Equal(("Main", "operator", "secret", ConsoleApplicationType.RalreNexDispatch), (m.Name, m.Login, m.Password, m.ConsoleType));
        Assert.Equal("main.example", m.ServerHost);
        Assert.Equal((4100, 30.0, true), (m.ServersList[0].ServerPort, m.ServersList[0].ConnectDuration.TotalSeconds, m.ServersList[0].Used));
        Assert.False(m.ServersList[1].Used);
        // A Windows profile keeps neither login nor password; an unsaved password stays empty.
        var d = s.FindConnectionParameters(domain.UID);
        Assert.Equal((AuthMethods.WindowsIdentity, "", ""), (d.LoginType, d.Login, d.Password));
    }

    [Fact]
    public void OlderFormatsLoad_V1PlainPassword_V2Encrypted_V3IdentityType()
    {
        Guid g1 = Guid.NewGuid(), g2 = Guid.NewGuid(), g3 = Guid.NewGuid();
        File.WriteAllText(path, $@"<?xml version=""1.0"" encoding=""utf-8""?>
<ConnectionConfig><ConnectionParameters>
  <Connection UID=""{g1}"" Name=""v1"" Login=""u1"" Password=""plain"" ConsoleType=""1""><Servers><Server HostName=""h1"" Port=""4100"" Used=""True"" /></Servers></Connection>
  <Connection Version=""2"" UID=""{g2}"" Name=""v2"" Login=""u2"" SavePassword=""True"" Password=""{NetworkCrypter.Default.Encrypt("pw2")}"" />
  <Connection Version=""3"" UID=""{g3}"" Name=""v3"" IdentityType=""2"" Login=""u3"" Password="""" />
</ConnectionParameters></ConnectionConfig>");
        var s = Settings.Instance;
        s.LoadConnectionParameters(path);

        var v1 = s.FindConnectionParameters(g1);
        Assert.Equal(("u1", "plain", ConsoleApplicationType.RalreNexOne, "h1", 4100), (v1.Login, v1.Password, v1.ConsoleType, v1.ServerHost, v1.ServerPort));
        var v2 = s.FindConnectionParameters(g2);
        Assert.Equal(("u2", "pw2", AuthMethods.RalreNexIdentity), (v2.Login, v2.Password, v2.LoginType));
        var v3 = s.FindConnectionParameters(g3);
        Assert.Equal((IdentityType.Azure, AuthMethods.AzureIdentity, ""), (v3.TypeIdentity, v3.LoginType, v3.Login));

        // A file without the ConnectionConfig element gives no connections.
        File.WriteAllText(path, @"<?xml version=""1.0"" encoding=""utf-8""?><Other />");
        s.LoadConnectionParameters(path);
        Assert.Empty(s.ConnectionParametersList);
    }
}
