/*
 * Covers the user helpers and the WoWonder client. Eighteen user calls run in two passes with an
 * error-state reset between them, each expecting 404 and a string. The WoWonder tests check four
 * refusals without a site and the exceptions from SetClientWoWonder. They also check how
 * GetAccessToken builds its Base64 token.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.WoWonder;
using DeepSoundClient.Requests;
using Newtonsoft.Json.Linq;
using Xunit;
using static DeepSoundClient.Tests.Refusal;

namespace DeepSoundClient.Tests;

public class UserAndWoWonderTests
{
    [Fact]
    public async Task UserCallsRefuseWithoutLicence()
    {
        Current.AccessToken = "token";

        // Each file's first guard (session, network, connected flag), then the licence guard behind it
        for (var pass = 0; pass < 2; pass++)
        {
            AssertRefused(await RequestsAsync.User.UpgradeMembershipAsync("1"));
            AssertRefused(await RequestsAsync.User.MarkTrackAsSaleAsync("1", "2"));
            AssertRefused(await RequestsAsync.User.AddToWhitelistAsync("a@b.c", "ann", "DE"));
            AssertRefused(await RequestsAsync.User.CheckWhitelistAsync("a@b.c", "ann"));
            AssertRefused(await RequestsAsync.User.SearchStationsAsync("jazz", "DE", "1"));
            AssertRefused(await RequestsAsync.User.GetSound("latest", new Dictionary<string, string>()));
            AssertRefused(await RequestsAsync.User.GetUserSounds("1", new Dictionary<string, string>()));
            AssertRefused(await RequestsAsync.User.AddSound("song.mp3", "cover.jpg"));
            AssertRefused(await RequestsAsync.User.GetMySongs("0"));
            AssertRefused(await RequestsAsync.User.GetFeed("0", "10", "1"));
            AssertRefused(await RequestsAsync.User.GetAlbums("0", "10", "1"));
            AssertRefused(await RequestsAsync.User.GetMyPayPalEmailAsync("1", "10", "0"));
            AssertRefused(await RequestsAsync.User.SetMyPayPalEmailAsync("paypal", "a@b.c"));
            AssertRefused(await RequestsAsync.User.GetMyPurchasesAsync("1"));
            AssertRefused(await RequestsAsync.User.GetMonetizationSalesAsync("1"));
            AssertRefused(await RequestsAsync.User.GetUsersFeed("0", "10", "all"));
            AssertRefused(await RequestsAsync.User.UpdateUserData("name", "1", "general"));
            AssertRefused(await RequestsAsync.User.AddNewUser("ann", "a@b.c", "secret"));

            Methods.ResetErrorState();
        }
    }

    [Fact]
    public async Task WoWonderCallsRefuseWithoutSite()
    {
        // This test sets no access token and makes a single pass with no reset.
        AssertRefused(await RequestsAsync.WoWonder.LoginAsync("ann", "secret"));
        AssertRefused(await RequestsAsync.WoWonder.AuthenticationAsync("domain.com", "ann", "secret"));
        AssertRefused(await RequestsAsync.WoWonder.Get_User_DataV4_Async("token", "1", "?fetch=user_data"));
        AssertRefused(await RequestsAsync.WoWonder.WoWonderTwoFactorAsync("1", "123456"));
    }

    [Fact]
    public void SetClientWoWonderRefusesEmptySiteOrKey()
    {
        // Assert.Throws needs the exact type Exception, so a derived type such as
        // ArgumentException would fail these checks.
        Assert.Throws<Exception>(() => RequestsAsync.WoWonder.SetClientWoWonder("", "key"));
        Assert.Throws<Exception>(() => RequestsAsync.WoWonder.SetClientWoWonder(null, "key"));
        Assert.Throws<Exception>(() => RequestsAsync.WoWonder.SetClientWoWonder("https://wowonder.example", ""));
    }

    [Fact]
    public void GetAccessTokenIsTheUserDataWithoutListsInBase64()
    {
        // A null user gives an empty string, not an exception.
        Assert.Equal("", RequestsAsync.WoWonder.GetAccessToken(null));

        var user = new WoWonderUserDataObject
        {
            Status = 200,
            UserData = new UserDataObject { Username = "ann" },
            Followers = new List<UserDataObject> { new UserDataObject { Username = "bob" } }
        };

        // The token is read back by decoding Base64 to UTF-8 bytes and parsing the text as JSON.
        var json = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(RequestsAsync.WoWonder.GetAccessToken(user))));

        // The JSON names differ from the property names: Status appears as api_status and Username
        // as user_data.username.
        Assert.Equal(200, json["api_status"].Value<int>());
        Assert.Equal("ann", json["user_data"]["username"].ToString());
        // Followers held one user yet comes back empty. Family was never set but is present and
        // empty, since Assert.Empty would throw on a missing key.
        Assert.Empty(json["followers"]);
        Assert.Empty(json["family"]);
    }
}
