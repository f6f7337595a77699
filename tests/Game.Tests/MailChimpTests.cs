/*
 * Runs the MailChimp component against a local MailChimpServer started once on a free loopback
 * port. WWW_URL_REWRITE maps the API base to that server, and PLAYERPREFS_PATH gives each start a
 * fresh, empty settings file. Subscribe runs frames until the callback fires and returns the
 * parsed MailChimpResponse. A new or duplicate address saves the unlock key, while an empty
 * address or an unreachable server does not. The constructor sets both variables and Dispose
 * restores them.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CydaNix;
using Evdarel.Integrations;
using Localization;
using UnityEngine;
using Xunit;

public class MailChimpTests : IDisposable
{
    /// <summary>
    /// A static initializer runs once for the class, so one server serves every test.
    /// </summary>
    private static readonly int _port = StartServer();
    private readonly string _savedRewrite = Environment.GetEnvironmentVariable("WWW_URL_REWRITE");
    private readonly string _savedPrefs = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");

    public MailChimpTests()
    {
        PointAt(_port);
        NewStart();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("WWW_URL_REWRITE", _savedRewrite);
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", _savedPrefs);
    }

    private static int FreePort()
    {
        // Binding port 0 lets the system pick a free port, which is read back and released so the
        // server or a test can use it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private static int StartServer()
    {
        int port = FreePort();
        MailChimpServer.Start(port);
        return port;
    }

    private static void PointAt(int port)
    {
        // Rewrites the API base to plain HTTP on the loopback port, keeping the rest of the path.
        Environment.SetEnvironmentVariable("WWW_URL_REWRITE", "https://us8.api.mailchimp.com/2.0/=http://127.0.0.1:" + port + "/2.0/");
    }

    /// <summary>
    /// An empty settings file and scene, as a first start of the game.
    /// </summary>
    private static void NewStart()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        Host.Clear();
    }

    private static MailChimpResponse Subscribe(string email)
    {
        MailChimp mailChimp = new GameObject("MailChimp").AddComponent<MailChimp>();
        bool done = false;
        mailChimp.Subscribe("Ada", "Lovelace", email, () => done = true);
        // Polls up to 250 times with 20 ms sleeps, about five seconds of real time, since the
        // reply comes over a real socket; each frame advances the game by the same 20 ms.
        for (int i = 0; i < 250 && !done; i++)
        {
            Thread.Sleep(20);
            Host.Frame(0.02f);
        }
        Assert.True(done);
        return mailChimp.MCResponse;
    }

    private static bool KazahstanSaved()
    {
        // Clearing the scene reloads settings from the file, so the check sees only what was
        // saved.
        Host.Clear();
        return PlayerPrefsCommon.HasKey(UnlockManager.KazahstanKey);
    }

    [Fact]
    public void NewAddressIsSubscribedAndUnlocksKazahstan()
    {
        // A fresh GUID address is new to the server.
        string email = Guid.NewGuid() + "@example.com";
        MailChimpResponse response = Subscribe(email);

        Assert.Equal(MailChimpResponse.ResponseCode.OK, response.Code);
        Assert.StartsWith("{\"email\":\"" + email + "\",\"euid\":", response.Message);
        Assert.True(KazahstanSaved());
    }

    [Fact]
    public void AddressAlreadyOnTheListStillUnlocksKazahstan()
    {
        string email = Guid.NewGuid() + "@example.com";
        Subscribe(email);
        // The empty settings file means the unlock seen after the second subscribe comes from the
        // duplicate reply alone.
        NewStart();
        MailChimpResponse response = Subscribe(email);

        Assert.Equal(MailChimpResponse.ResponseCode.AlreadySubscribed, response.Code);
        // The message is the localized duplicate text in lower case.
        Assert.Equal(LocalizationManager.getLocalizedString("MC_API_Error_Duplicate", null).ToLower(), response.Message);
        Assert.True(KazahstanSaved());
    }

    [Fact]
    public void EmptyAddressOrNoServerIsAServerErrorWithoutUnlock()
    {
        string generic = LocalizationManager.getLocalizedString("MC_API_Error_Generic", null).ToLower();
        MailChimpResponse response = Subscribe("");
        Assert.Equal(MailChimpResponse.ResponseCode.ServerError, response.Code);
        Assert.Equal(generic, response.Message);

        // A port just freed and not listened on makes the connection fail, which is reported like
        // the empty address.
        PointAt(FreePort());
        response = Subscribe(Guid.NewGuid() + "@example.com");
        Assert.Equal(MailChimpResponse.ResponseCode.ServerError, response.Code);
        Assert.Equal(generic, response.Message);
        Assert.False(KazahstanSaved());
    }
}
