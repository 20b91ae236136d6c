/*
 * Checks that login, social login, registration and site login each answer 404 and a string when
 * no licence is verified, and that deleting a chat answers the same way. It also checks that the
 * private LogContent helper removes secret fields before login data is logged.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using DeepSoundClient.Requests;
using Xunit;

namespace DeepSoundClient.Tests;

public class AuthTests
{
    [Fact]
    public async Task AuthCallsRefuseWithoutLicence()
    {
        Current.AccessToken = "token";

        // The four calls are awaited one after another and gathered as tuples, so one loop checks
        // the same refusal shape for all of them.
        var answers = new (int Status, object Result)[]
        {
            await RequestsAsync.Auth.Login("ann", "secret", "device"),
            await RequestsAsync.Auth.SocialLoginAsync("token", "google", "device"),
            await RequestsAsync.Auth.Registration("ann", "ann@example.org", "code", "secret", "secret", "device"),
            await RequestsAsync.Auth.GetSiteLogin("ann", "secret")
        };

        foreach (var (status, result) in answers)
        {
            Assert.Equal(404, status);
            Assert.IsType<string>(result);
        }
    }

    [Fact]
    public async Task ChatCallRefusesWithoutLicence()
    {
        Current.AccessToken = "token";

        var (status, result) = await RequestsAsync.Chat.DeleteChatAsync("7");

        Assert.Equal(404, status);
        Assert.IsType<string>(result);
    }

    [Fact]
    public async Task LoginLogLeavesOutPasswordsAndTokens()
    {
        // LogContent is private, so it is found and invoked through reflection. Renaming it breaks
        // this test when it runs, not when it compiles.
        var logContent = typeof(RequestsAsync.Auth).GetMethod("LogContent", BindingFlags.NonPublic | BindingFlags.Static);
        var fields = new List<KeyValuePair<string, string>>
        {
            new("username", "ann"), new("password", "secret"), new("password_confirm", "secret"),
            new("access_token", "token"), new("tf_psd", "code"), new("device_id", "device")
        };

        var content = (FormUrlEncodedContent)logContent.Invoke(null, new object[] { fields });

        // Of the six fields, only username and device_id remain, in their original order. The
        // password, password_confirm, access_token and tf_psd fields are dropped.
        Assert.Equal("username=ann&device_id=device", await content.ReadAsStringAsync());
    }
}
