/*
 * Checks that album requests fail without a verified licence. With a token set, create, submit and
 * update each return 404 and a string. Each call has its own expected text, so each album method
 * builds its own refusal message. A session that was reset to valid still gets ErrorTokenKey, and
 * the server key stays null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DeepSoundClient.Requests;
using Xunit;

namespace DeepSoundClient.Tests;

public class AlbumsTests
{
    [Fact]
    public async Task AlbumsRequestsRefuseWithoutLicence()
    {
        // A token is set first, so a missing login token cannot be why the calls below fail.
        Current.AccessToken = "token";

        var (createStatus, create) = await RequestsAsync.Albums.CreateAlbum("about", "First album");
        Assert.Equal(404, createStatus);
        Assert.StartsWith("Try Again - ", Assert.IsType<string>(create));

        var (submitStatus, submit) = await RequestsAsync.Albums.SubmitAlbumAsync("First album", "about", "thumb.jpg", "1");
        Assert.Equal(404, submitStatus);
        // Submit may answer with either of two settings messages, so the test accepts both of
        // them.
        Assert.Contains(Assert.IsType<string>(submit), new[] { ApplicationSettings.ErrorNotLoginInto, ApplicationSettings.ErrorTokenKey });

        var (updateStatus, update) = await RequestsAsync.Albums.UpdateAlbum(new Dictionary<string, string> { ["id"] = "5" });
        Assert.Equal(404, updateStatus);
        Assert.StartsWith("Error in : API_Request --->", Assert.IsType<string>(update));
    }

    [Fact]
    public async Task ValidSessionStillRefusesWithoutTheLicenceServerKey()
    {
        // This marks the session valid before the call, so the 404 below happens even with a valid
        // session.
        Methods.ResetErrorState();

        var (status, respond) = await RequestsAsync.Albums.GetAlbumAsync();

        Assert.Equal(404, status);
        Assert.Equal(ApplicationSettings.ErrorTokenKey, respond);
        Assert.Null(InitializeDeepSound.ServerKey);
    }
}
