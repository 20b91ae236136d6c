/*
 * Tests the core layer while no licence is verified. GetOptionsAsync and the connector refuse, and
 * PostPollyAsync throws before its request delegate runs. The response parsers are fed canned HTTP
 * answers and must return a model, an ErrorObject or an error string. Answer and Form build those
 * fake responses and the form body the parsers receive.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient;
using DeepSoundClient.Classes.Common;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Product;
using DeepSoundClient.Classes.User;
using Xunit;

namespace DeepSoundClient.Tests;

public class CoreTests
{
    /// <summary>
    /// The HTTP code is always 200, so the 400 case below can only come from the JSON status field.
    /// </summary>
    private static HttpResponseMessage Answer(string json) => new(HttpStatusCode.OK) { Content = new StringContent(json) };

    private static FormUrlEncodedContent Form() => new(new[] { new KeyValuePair<string, string>("access_token", "token") });

    [Fact]
    public async Task GetOptionsRefusesWithoutLicence()
    {
        Current.AccessToken = "token";

        var (status, result) = await Current.GetOptionsAsync();

        Assert.Equal(404, status);
        Assert.StartsWith("Error ", Assert.IsType<string>(result));
    }

    [Fact]
    public async Task PostWithoutLicenceBlobThrowsBeforeTheRequestRuns()
    {
        // This counts delegate calls. Staying at 0 shows that the refusal comes before any request
        // is made.
        var sends = 0;

        await Assert.ThrowsAnyAsync<Exception>(() => ApiClient.PostPollyAsync(() => { sends++; return Task.FromResult(new HttpResponseMessage()); }, 1));

        Assert.Equal(0, sends);
        // The connection flag also stays false, so CheckConnectivity is false whatever the
        // machine's network state.
        Assert.False(Methods.ConnectionState.IsConnected);
        Assert.False(Methods.CheckConnectivity());
    }

    [Fact]
    public void ConnectorGivesNoSiteWithoutLicence()
    {
        // Both an empty address and a full address give null, and the server key stays null too.
        Assert.Null(ApiClient.Connector("", true));
        Assert.Null(ApiClient.Connector("https://deepsound.example/", false));
        Assert.Null(InitializeDeepSound.ServerKey);
    }

    [Fact]
    public async Task ParserGivesModelErrorObjectOrErrorText()
    {
        var (okStatus, ok) = await ApiClient.GetUserProfileAsync(Answer("{\"status\":200,\"data\":{\"id\":7,\"username\":\"ann\"}}"), Form());
        Assert.Equal(200, okStatus);
        Assert.Equal("ann", Assert.IsType<ProfileObject>(ok).Data.Username);

        var (errorStatus, error) = await ApiClient.GetUserProfileAsync(Answer("{\"status\":400,\"error\":\"User not found\"}"), Form());
        Assert.Equal(400, errorStatus);
        Assert.Equal("User not found", Assert.IsType<ErrorObject>(error).Error);

        // A non-JSON body gives 404 and a string rather than throwing out of the parser.
        var (brokenStatus, broken) = await ApiClient.GetUserProfileAsync(Answer("<html>Bad gateway</html>"), Form());
        Assert.Equal(404, brokenStatus);
        Assert.IsType<string>(broken);
    }

    [Fact]
    public async Task ParsersReadTheirOwnModels()
    {
        Assert.IsType<GetSoundObject>((await ApiClient.GetUserSounds(Answer("{\"status\":200,\"data\":[]}"), Form())).Data);
        Assert.IsType<GetProductObject>((await ApiClient.GetProducts(Answer("{\"status\":200,\"data\":[{\"id\":3}]}"), Form())).Data);

        // An empty new_releases array is read into NewReleases.AnythingArray. The album list under
        // randoms fills Randoms.Album, so id 5 comes back at index 0.
        var discover = Assert.IsType<DiscoverObject>((await ApiClient.GetDiscover(Answer("{\"status\":200,\"new_releases\":[],\"randoms\":{\"album\":[{\"id\":5}]}}"), Form())).Data);
        Assert.NotNull(discover.NewReleases?.AnythingArray);
        Assert.Equal(5, discover.Randoms.Album[0].Id);
    }
}
